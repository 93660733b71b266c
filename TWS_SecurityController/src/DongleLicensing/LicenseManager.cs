/*
 * Works out the licensing mode from an encrypted XML configuration file. It then resolves a serial
 * for that mode from a hardware dongle, a Matrix key, WMI, the owner's stored code or a machine
 * fingerprint, and checks the configured license rows against that serial with an MD5 hash.
 * Initialize builds the shared static state and calls LoadConfiguration, which must read the mode,
 * the time-limit state and the owner codes before ResolveSerial and BuildDongleSummaries run,
 * because both depend on them. A background thread then runs MonitorDongle once a minute and
 * reloads the configuration when the check fails. All state is static and shared between the
 * caller's thread and that monitor thread; ResolveSerial locks SyncRoot, and every CDongle call
 * here locks typeof(CDongle).
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Collections;
using System.Security.Cryptography;
using TWS_Dongle;
using MXAPI;
using Prironor.Configuration;
using TWS_Logger;
using TWS_SecurityController;
using System.Text;
using System.Management;
using SelleNia;
using System.Windows.Forms;
using Records;
using zdWdd3rrDUOUjdX7HV;
namespace DongleLicensing
{
    /// <summary>
    /// Responsável por verificar a licença utilizada pela aplicação (chave, serial ou impressão digital).
    /// 
    /// Esta classe trabalha em conjunto com o Arquivo de Configurações
    /// </summary>
    internal static class LicenseManager
    {
        /// <summary>
        /// Lock object taken by ResolveSerial so that serial resolution from different threads does
        /// not interleave; it is public, so outside code can take the same lock.
        /// </summary>
        public static object SyncRoot = new object();
#region Atributos

        /// <summary>
        /// Holds 18 strings from StringDecoder; several of these codes are the same ones compared
        /// against in VerifyCodeHash, ResolveFingerPrint and BuildDongleSummaries.
        /// </summary>
        public static String[] LookupKeys = {
	StringDecoder.MkSetJ7FlQ(0x00000774),
	StringDecoder.MkSetJ7FlQ(0x000004D8),
	StringDecoder.MkSetJ7FlQ(0x000002EA),
	StringDecoder.MkSetJ7FlQ(0x0000064A),
	StringDecoder.MkSetJ7FlQ(0x0000065C),
	StringDecoder.MkSetJ7FlQ(0x00000786),
	StringDecoder.MkSetJ7FlQ(0x00000798),
	StringDecoder.MkSetJ7FlQ(0x00000680),
	StringDecoder.MkSetJ7FlQ(0x000007AA),
	StringDecoder.MkSetJ7FlQ(0x00000692),
	StringDecoder.MkSetJ7FlQ(0x000007BC),
	StringDecoder.MkSetJ7FlQ(0x0000066E),
	StringDecoder.MkSetJ7FlQ(0x0000046E),
	StringDecoder.MkSetJ7FlQ(0x0000061A),
	StringDecoder.MkSetJ7FlQ(0x0000062C),
	StringDecoder.MkSetJ7FlQ(0x000007CE),
	StringDecoder.MkSetJ7FlQ(0x000007E0),
	StringDecoder.MkSetJ7FlQ(0x000006A4)
};

        //hash unica que criptografa os arquivos de configuração
        static string cryptoKey = StringDecoder.MkSetJ7FlQ(0x000007F2);
        /// <summary>
        /// Dongle driver wrapper created by Initialize; it is only initialized and read while
        /// holding the typeof(CDongle) lock.
        /// </summary>
        static CDongle dongle;

        /// <summary>
        /// Remembers which fingerprint variant last matched a license row; ResolveFingerPrint tries
        /// this variant first and flips it when the other one matches.
        /// </summary>
        static Boolean usePrimaryFingerPrint = true;

        /// <summary>
        /// Set once dongle.Init succeeds so that later loads and reloads do not initialize the
        /// driver again; it is read and written only under the typeof(CDongle) lock.
        /// </summary>
        static Boolean dongleInitialized = false;

        /// <summary>
        /// Parsed configuration file; LoadConfiguration always replaces it, while
        /// ReloadConfiguration only creates it when it is still null.
        /// </summary>
        static CXmlConfigBase config;
        /// <summary>
        /// Selects where the serial comes from (see ResolveSerial) and how the periodic check is
        /// made (see GetDongleStatus).
        /// </summary>
        internal enum LicenseMode
        {
            CLIENTE,
            JANELTOOL,
            DONOJANELTOOLINVALIDO,
            DONOJANELTOOLVALIDO,
            compraENDEREÇOMAC,
            UNDEFINED
        }
        /// <summary>
        /// Current mode; it is refreshed on each load or reload, and a missing or unknown value
        /// falls back to JANELTOOL.
        /// </summary>
        static LicenseMode licenseMode;

        /// <summary>
        /// VALIDO only while the configured validity window contains the current time; it changes
        /// the input that VerifyCodeHash hashes.
        /// </summary>
        internal enum TimeLimitStatus
        {
            VENCIDO,
            VALIDO
        }
        /// <summary>
        /// Refreshed by loads, reloads and BuildDongleSummaries, so rows hashed for the other state
        /// stop matching once it changes.
        /// </summary>
        static TimeLimitStatus timeLimitStatus;

        static string configFilePath = "";
        /// <summary>
        /// Window bounds read from the configuration by ReadTimeLimitState; they are stored as a
        /// side effect and are not read again in this class.
        /// </summary>
        static System.DateTime validFrom;
        static System.DateTime validUntil;

        /// <summary>
        /// Written by the periodic monitor and by the serial resolvers when the owner code matches;
        /// MonitorDongle reads it after a reload to decide whether the failure persists.
        /// </summary>
        static CDongle.DgType dongleType;

        static int dongleIndex;

        /// <summary>
        /// arraylist que contem todos os idents lidos
        /// </summary>
        public static ArrayList dongleIdents;

        /// <summary>
        /// Serial that license rows are hashed against and that the periodic checks compare with;
        /// MonitorDongle clears it after repeated failures.
        /// </summary>
        static string currentSerial;

        static string ownerSerial; //SERIAL DO DONO

        static string ownerEncryptedSerial; //SERIAL CRIPTOGRAFADO

        /// <summary>
        /// License entries keyed by the row identifier; it is rebuilt from scratch by
        /// BuildDongleSummaries.
        /// </summary>
        static Hashtable licenceEntries;

        /// <summary>
        /// Set of row data values already counted, so each distinct data value contributes at most
        /// once per rebuild.
        /// </summary>
        static Hashtable seenDates;

        static Thread monitorThread;
        #endregion

[MethodImpl(MethodImplOptions.NoInlining)]
public static void Initialize()
        {
            // Resets all shared state before loading; the configuration path is the fixed file
            // name inside CContext.ConfigPath.
            dongle = new CDongle();
            dongleIdents = new ArrayList();
            licenceEntries = new Hashtable();
            seenDates = new Hashtable();
            dongleIndex = -1;
            dongleType = CDongle.DgType.None;
            configFilePath = CContext.ConfigPath + Path.DirectorySeparatorChar + StringDecoder.MkSetJ7FlQ(0x00000390);
            LoadConfiguration();
        }

[MethodImpl(MethodImplOptions.NoInlining)]
private static void LoadConfiguration()
        {
            // The mode, the time state and the owner codes are read first because ResolveSerial
            // and VerifyCodeHash depend on all three.
            config = new CXmlConfigBase(configFilePath);
            licenseMode = ReadLicenseMode();
            timeLimitStatus = ReadTimeLimitState();

            CLogger.Info(StringDecoder.MkSetJ7FlQ(0x000003A2), licenseMode);
            LoadMasterCodes();
            if (licenseMode == LicenseMode.JANELTOOL)
            {
                // The dongle driver is only initialized in JANELTOOL mode; other modes never touch
                // CDongle here.
                lock (typeof(CDongle))
                {
                    if (!dongleInitialized)
                    {
                        dongleInitialized = dongle.Init();
                    }
                }
            }
            // Resolved after LoadMasterCodes so that the owner row is available to the Matrix and
            // dongle resolvers.
            currentSerial = ResolveSerial();

            BuildDongleSummaries();
            // Background thread, so it does not keep the process alive; it starts on every
            // LoadConfiguration call.
            monitorThread = new Thread(MonitorDongle);
            monitorThread.IsBackground = true;
            monitorThread.Start();
        }

[MethodImpl(MethodImplOptions.NoInlining)]
private static void ReloadConfiguration()
        {
            // Keeps the already-parsed configuration object when one exists, so this reload
            // re-reads values through the same instance.
            if (config == null)
            {
                config = new CXmlConfigBase(configFilePath);
            }
            licenseMode = ReadLicenseMode();
            timeLimitStatus = ReadTimeLimitState();

            CLogger.Info(StringDecoder.MkSetJ7FlQ(0x00000402), licenseMode);
            LoadMasterCodes();
            if (licenseMode == LicenseMode.JANELTOOL)
            {
                lock (typeof(CDongle))
                {
                    if (!dongleInitialized)
                    {
                        dongleInitialized = dongle.Init();
                    }
                }
            }
            // Only a non-empty result replaces the serial and rebuilds the entries.
            // UseMasterSerial, CheckMatrixSerial and a matching ScanDongleSerials assign
            // currentSerial themselves, so in those modes the field changes whatever this check
            // decides.
            String resolvedSerial = ResolveSerial();

            if (resolvedSerial != String.Empty)
            {
                currentSerial = resolvedSerial;
                BuildDongleSummaries();
            }
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static String ConcatBytesAsDecimal(byte[] by)
        {
            int i;
            System.String result;
            // Null input yields an empty string. Otherwise each byte is formatted with the same
            // StringDecoder format and the results are joined with no separator, so an empty array
            // also gives "".
            if(by == null)
            {
				return String.Empty;
            }

			result = "";
			for(i=0; i<by.Length; i++)
			{
				result += by[i].ToString(StringDecoder.MkSetJ7FlQ(0x00000466));
			}
			return result;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
private static String BytesToString(ref byte[] by)
        {
            int i; // loop variable
            System.Text.StringBuilder sb;
            // Formats bytes with the same format string as ConcatBytesAsDecimal; it has no null
            // check, so a null array throws. It is used here only on MD5 output.
            sb = new System.Text.StringBuilder(by.Length);
            for (i = 0; i < by.Length; i++)
            {
                sb.Append(by[i].ToString(StringDecoder.MkSetJ7FlQ(0x00000466)));
            }
            return sb.ToString();
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static Boolean VerifyCodeHash(String idDoJaneltool, String data, String idFornecido, String ident)
        {
            String expectedHash, hashInput;
            // Any exception, such as a null identifier or one shorter than seven characters, is
            // caught and reported as false.
            try
            {
                //Chave original 
                if (licenseMode == LicenseMode.DONOJANELTOOLVALIDO && idDoJaneltool == StringDecoder.MkSetJ7FlQ(0x0000046E))
                {
                    // In owner-valid mode the owner identifier is accepted without hashing.
                    return true;
                }

                // Only three characters at positions 4 to 6 of the identifier go into the hash;
                // for example "ABCD123XYZ" contributes "123". An identifier under seven characters
                // throws and so fails.
                idDoJaneltool = idDoJaneltool.Substring(4, 3);
                hashInput = data + ident + idDoJaneltool;
                if (timeLimitStatus == TimeLimitStatus.VALIDO)
                {
                    // When the time window is valid, an extra suffix is appended, so the same row
                    // verifies under only one of the two time states.
                    hashInput += StringDecoder.MkSetJ7FlQ(0x00000480); //25/12/2014 acrescentar controle que verifica se uma chave ativa esta vencida
                }

                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                byte[] inputBytes = encoding.GetBytes(hashInput);
                MD5CryptoServiceProvider md5 =
                    new MD5CryptoServiceProvider();
                byte[] hashBytes = md5.ComputeHash(inputBytes);
                expectedHash = BytesToString(ref hashBytes);

                // Exact, case-sensitive comparison against the formatted hash; callers upper-case
                // the stored value before passing it.
                if (idFornecido == expectedHash)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception) { return false; }
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static CDongle.DgType GetDongleStatus()
        {
            // Only JANELTOOL and CLIENTE perform a real hardware check each cycle; the other modes
            // always report Hinfo, so the monitor never reloads in those modes. A value outside
            // the enum gives None.
            switch (licenseMode)
            {
                case LicenseMode.JANELTOOL:
                    return CheckDongleIdents();
                case LicenseMode.CLIENTE:
                    return CheckMatrixDongle();
                case LicenseMode.compraENDEREÇOMAC:
                    return CDongle.DgType.Hinfo;
                case LicenseMode.DONOJANELTOOLINVALIDO:
                    return CDongle.DgType.Hinfo;
                case LicenseMode.DONOJANELTOOLVALIDO:
                    return CDongle.DgType.Hinfo;
                case LicenseMode.UNDEFINED:
                    return CDongle.DgType.Hinfo;
            }
            return CDongle.DgType.None;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static CDongle.DgType CheckMatrixDongle()
        {
            Int32 readResult, userCode;
            String serial, readSerial;
            short portNumber;
            serial = String.Empty;
            userCode = 0x380A;
            portNumber = 0x55;
            // Opens the Matrix API and counts the keys on the fixed port. It passes that count as
            // the argument to the serial read; a negative read result means no serial, which
            // becomes an empty string.
            Matrix.Init_MatrixAPI();
            short dongleCount = Matrix.Dongle_Count(portNumber);
            readResult = Matrix.Dongle_ReadSerNr(userCode, dongleCount, portNumber);
            if (readResult < 0)
            {
                serial = String.Empty;
            }
            else
            {
                serial = readResult.ToString(StringDecoder.MkSetJ7FlQ(0x0000048C));
            }
            // The API is released before comparing, so each check opens and closes it once.
            Matrix.Release_MatrixAPI();
            readSerial = serial;
            // Succeeds only when the freshly read serial equals the serial resolved at load or
            // reload time.
            if (readSerial == currentSerial)
            {
                return CDongle.DgType.Hinfo;
            }
            return CDongle.DgType.None;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static CDongle.DgType CheckDongleIdents()
        {
            int index;
            byte[] ident;
            index = 0;
            lock (typeof(CDongle))
            {
                // Walks dongle indexes from 0 until DetectDongle reports None, adding every ident
                // read to dongleIdents, and returns Hinfo on the first ident whose formatted bytes
                // equal currentSerial.
                while (dongle.DetectDongle(index) != CDongle.DgType.None)
                {
                    ident = dongle.GetIdent(index);
                    dongleIdents.Add(ident);

                    if (ConcatBytesAsDecimal(ident) ==
                        currentSerial)
                    {
                        return CDongle.DgType.Hinfo;
                    }
                    index++;
                }
            }
            return CDongle.DgType.None;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static String ResolveSerial()
        {
            // Dispatches on the current mode under SyncRoot. It returns null only for a mode value
            // outside the enum, since every declared mode has a case.
            lock (SyncRoot)
            {
                switch (licenseMode)
                {
                    case LicenseMode.JANELTOOL:
                        return ScanDongleSerials();
                    case LicenseMode.CLIENTE:
                        return CheckMatrixSerial();
                    case LicenseMode.DONOJANELTOOLINVALIDO:
                        return GetWmiSerial();
                    case LicenseMode.DONOJANELTOOLVALIDO:
                        return UseMasterSerial();
                    case LicenseMode.UNDEFINED:
                    case LicenseMode.compraENDEREÇOMAC:
                        return ResolveFingerPrint();
                }
            }

            return null;
        }
        /// <summary>
        /// Retorna o serial criptografado do JanelTool do dono
        /// </summary>
        /// <returns></returns>
[MethodImpl(MethodImplOptions.NoInlining)]
public static String UseMasterSerial()
        {
            // ownerEncryptedSerial comes from LoadMasterCodes; if the configuration has no owner
            // row, it is still null or keeps the value from an earlier load.
            currentSerial = ownerEncryptedSerial;
            return currentSerial;
        }
        /// <summary>
        /// Retorna o serial lido da chave Matrix
        /// </summary>
        /// <returns></returns>
[MethodImpl(MethodImplOptions.NoInlining)]
public static String CheckMatrixSerial()
        {
            Int32 readResult, userCode;
            String serial;
            short portNumber;
            serial = String.Empty;
            userCode = 0x380A;
            portNumber = 0x55;
            // Reads the key serial the same way as CheckMatrixDongle; a failed read gives an empty
            // serial.
            Matrix.Init_MatrixAPI();
            short dongleCount = Matrix.Dongle_Count(portNumber);
            readResult = Matrix.Dongle_ReadSerNr(userCode, dongleCount, portNumber);
            if (readResult < 0)
            {
                serial = String.Empty;
            }
            else
            {
                serial = readResult.ToString(StringDecoder.MkSetJ7FlQ(0x0000048C));
            }
            Matrix.Release_MatrixAPI();
            // currentSerial takes the read serial either way; a match against the owner row
            // additionally marks the dongle type as Hinfo.
            if (VerifyCodeHash(StringDecoder.MkSetJ7FlQ(0x0000046E), ownerSerial, ownerEncryptedSerial, serial))
            {
                currentSerial = serial;
                dongleType = CDongle.DgType.Hinfo;
            }
            else
            {
                currentSerial = serial;
            }
            return currentSerial;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static String ScanDongleSerials()
        {
            byte[] ident;
            int index;

            String identSerial, allSerials;

            identSerial = String.Empty;
            allSerials = String.Empty;

            // The ident list is rebuilt here on each scan.
            dongleIdents.Clear();
            lock (typeof(CDongle))
            {
                index = 0;
                while (dongle.DetectDongle(index) != CDongle.DgType.None)
                {
                    ident = dongle.GetIdent(index);
                    dongleIdents.Add(ident);

                    identSerial = ConcatBytesAsDecimal(ident);
                    // Every detected serial is appended with a StringDecoder separator, so callers
                    // receive all serials when none matches.
                    allSerials = allSerials + identSerial + StringDecoder.MkSetJ7FlQ(0x00000492);

                    // The first dongle whose ident verifies against the owner row wins; its serial
                    // becomes currentSerial and is returned alone.
                    if (VerifyCodeHash(StringDecoder.MkSetJ7FlQ(0x0000046E),
                        ownerSerial, ownerEncryptedSerial, identSerial))
                    {
                        currentSerial = identSerial;
                        dongleType = CDongle.DgType.Hinfo;
                        return currentSerial;
                    }
                    index++;
                }
            }
            // With at least one dongle scanned, the final character of the joined text is dropped;
            // with no dongle the result stays empty.
            if (index > 0) allSerials = allSerials.Substring(0, allSerials.Length - 1);
            //se entrou ate aqui é pq nao encontrou nenhum rainbow compativel
            return allSerials;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static String GetWmiSerial()
        {
            return TWS_SecurityController.CWMIInfo.GetSerialInfo();
        }

        /// <summary>
        /// Retorna a impressao digital do computador
        /// </summary>
        /// <returns>Id unico</returns>
[MethodImpl(MethodImplOptions.NoInlining)]
public static String ResolveFingerPrint()
        {
            int i;
            String macString;
            String fallbackFingerPrint = "";
            String macFingerPrint = "";

            // Starts with the preferred fingerprint variant; the fallback is recorded only when
            // that variant is the primary one.
            macString = CFingerPrint.Value(usePrimaryFingerPrint);
            if (usePrimaryFingerPrint) fallbackFingerPrint = macString;

            DataRow[] rows = config.XMLReadRows(StringDecoder.MkSetJ7FlQ(0x00000390),
                StringDecoder.MkSetJ7FlQ(0x00000390));

            if (rows != null)
            {
                for (i = 0; i < rows.Length; i++)
                {
                    string idDoJaneltool = rows[i][StringDecoder.MkSetJ7FlQ(0x00000498)].ToString();
                    string data = rows[i][StringDecoder.MkSetJ7FlQ(0x000004B2)].ToString();
                    string idFornecido = rows[i][StringDecoder.MkSetJ7FlQ(0x000004CE)].ToString().ToUpper();

                    // Only rows with one of two specific identifiers are tried. Both a match and a
                    // failed search end with break, so only the first such row is ever examined.
                    if ((idDoJaneltool==StringDecoder.MkSetJ7FlQ(0x0000046E)) ||
                        (idDoJaneltool==StringDecoder.MkSetJ7FlQ(0x000004D8)))
                    {
                        if (VerifyCodeHash(idDoJaneltool, data, idFornecido, macString))
                        {
                            macFingerPrint = macString;
                            break;
                        }
                        else
                        {
                            // Tries the other variant next; if it matches, the preference flips so
                            // that the next call starts with it.
                            macString = CFingerPrint.Value(!usePrimaryFingerPrint);
                            if (!usePrimaryFingerPrint) fallbackFingerPrint = macString;

                            if (VerifyCodeHash(idDoJaneltool, data, idFornecido, macString))
                            {
                                macFingerPrint = macString;
                                usePrimaryFingerPrint = !usePrimaryFingerPrint;
                                break;
                            }

                            // Scans every value CFingerPrint.GetAllValues offers, two attempts per
                            // index: attempt 0 gives index 0 with true, 1 gives index 0 with
                            // false, 2 gives index 1 with true, and so on. It stops when a blank
                            // value is returned or a value verifies.
                            Decimal attempt = 0;
                            macString = StringDecoder.MkSetJ7FlQ(0x000004EA);

                            while (!String.IsNullOrWhiteSpace(macString))
                            {
                                int valueIndex = Convert.ToInt32(Math.Floor(attempt / 2));

                                macString = CFingerPrint.GetAllValues(valueIndex, (valueIndex == (attempt / 2)));
                                if (!String.IsNullOrWhiteSpace(macString) &&
                                    VerifyCodeHash(idDoJaneltool, data, idFornecido, macString))
                                {
                                    macFingerPrint = macString;
                                    // The matching variant flag is kept as the new preference, as
                                    // for the earlier fallback.
                                    usePrimaryFingerPrint = (valueIndex == (attempt / 2));
                                    break;
                                }

                                ++attempt;
                            }

                            //encerra a varredura das chaves de cliente
                            break;
                        }
                    }
                }
            }

            // With no verified match, the preference resets to primary and the primary fingerprint
            // is returned, either the one already read or a fresh read.
            if (String.IsNullOrWhiteSpace(macFingerPrint))
            {
                usePrimaryFingerPrint = true;
                if (!String.IsNullOrWhiteSpace(fallbackFingerPrint))
                {
                    macFingerPrint = fallbackFingerPrint;
                }
                else
                {
                    macFingerPrint = CFingerPrint.Value(true);
                }
            }

            // Only a non-empty result is passed to CFingerPrint.LogDongleChanges.
            if (!String.IsNullOrEmpty(macFingerPrint))
            {
                CFingerPrint.LogDongleChanges(macFingerPrint);
            }

            return macFingerPrint;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static string EncryptValue(string palavra)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The key is the MD5 of cryptoKey, 16 bytes used as a two-key Triple DES key in ECB
            // mode with the provider's default padding. Input is ASCII-encoded, so non-ASCII
            // characters do not survive a round trip; output is Base64.
            byte[] chave = md5.ComputeHash(Encoding.ASCII.GetBytes(cryptoKey));
            TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
            tripleDes.Key = chave;
            tripleDes.Mode = CipherMode.ECB;
            byte[] bytes = Encoding.ASCII.GetBytes(palavra);
            return Convert.ToBase64String(tripleDes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static string DecryptValue(string palavra)
        {
            // Verifica se palavra é vazia ou null para evitar qualquer erro no processo
            if (palavra == null)
            {
                return null;
            }
            if (palavra == "")
            {
                return "";
            }

            // decifra a palavra informada
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] chave = md5.ComputeHash(Encoding.ASCII.GetBytes(cryptoKey));
            TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
            tripleDes.Key = chave;
            tripleDes.Mode = CipherMode.ECB;
            // Reverses EncryptValue. Invalid Base64 throws FormatException, and data encrypted
            // with another key or padding throws CryptographicException; this method does not
            // catch either.
            byte[] bytes = Convert.FromBase64String(palavra);
            palavra = Encoding.ASCII.GetString(tripleDes.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            tripleDes = null;
            return palavra;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static LicenseMode ReadLicenseMode()
        {
            // Reads an encrypted mode value; a missing value means JANELTOOL.
            string encryptedMode = config.XMLReadString(StringDecoder.MkSetJ7FlQ(0x00000390),
                StringDecoder.MkSetJ7FlQ(0x000004F6), StringDecoder.MkSetJ7FlQ(0x00000512),
                (string)null);
            if (encryptedMode == null)
            {
                return LicenseMode.JANELTOOL;
            }

            // A value that cannot be decrypted throws out of this method and so out of the load or
            // reload that called it.
            string mode = DecryptValue(encryptedMode);

            if (mode == StringDecoder.MkSetJ7FlQ(0x0000051E))
            {
                return LicenseMode.JANELTOOL;
            }
            else if (mode == StringDecoder.MkSetJ7FlQ(0x00000536))
            {
                return LicenseMode.CLIENTE;
            }
            else if (mode == StringDecoder.MkSetJ7FlQ(0x0000054E))
            {
                return LicenseMode.DONOJANELTOOLINVALIDO;
            }
            else if (mode == StringDecoder.MkSetJ7FlQ(0x0000056A))
            {
                return LicenseMode.DONOJANELTOOLVALIDO;
            }
            else if (mode == StringDecoder.MkSetJ7FlQ(0x0000057E)
                     || mode == StringDecoder.MkSetJ7FlQ(0x00000598))
            {
                return LicenseMode.compraENDEREÇOMAC;
            }
            else if (mode == StringDecoder.MkSetJ7FlQ(0x000005B8)
                     || mode == StringDecoder.MkSetJ7FlQ(0x000005D2))
            {
                return LicenseMode.UNDEFINED;
            }
            // Any unrecognized decrypted value falls back to JANELTOOL.
            return LicenseMode.JANELTOOL;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static TimeLimitStatus ReadTimeLimitState()
        {
            try
            {
                string encryptedFlag = config.XMLReadString(StringDecoder.MkSetJ7FlQ(0x00000390),
                    StringDecoder.MkSetJ7FlQ(0x000004F6), StringDecoder.MkSetJ7FlQ(0x00000480),
                    (string)null);
                // A missing flag means no time-limited license, so the state is VENCIDO.
                if (encryptedFlag == null)
                {
                    return TimeLimitStatus.VENCIDO;
                }

                if (DecryptValue(encryptedFlag).ToLower() == StringDecoder.MkSetJ7FlQ(0x000005F2))
                {
                    string encryptedStart;
                    encryptedStart = config.XMLReadString(StringDecoder.MkSetJ7FlQ(0x00000390),
           StringDecoder.MkSetJ7FlQ(0x000004F6), StringDecoder.MkSetJ7FlQ(0x00000606),
           (string)null);
                    // Start and end are stored encrypted as DateTime tick counts. A missing value
                    // decrypts to null and converts to 0 ticks, so a missing end date can never
                    // include the current time.
                    validFrom = new DateTime(Convert.ToInt64(DecryptValue(encryptedStart)));

                    string encryptedEnd;
                    encryptedEnd = config.XMLReadString(StringDecoder.MkSetJ7FlQ(0x00000390),
                  StringDecoder.MkSetJ7FlQ(0x000004F6), StringDecoder.MkSetJ7FlQ(0x00000610),
                  (string)null);
                    validUntil = new DateTime(Convert.ToInt64(DecryptValue(encryptedEnd)));

                    // Both bounds are inclusive and compared with local time.
                    if (DateTime.Now >= validFrom && DateTime.Now <= validUntil)
                    {
                        return TimeLimitStatus.VALIDO;
                    }
                }
            }
            catch (Exception) { }

            return TimeLimitStatus.VENCIDO;
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static void LoadMasterCodes()
        {
            int i;
            DataRow[] rows = config.XMLReadRows(StringDecoder.MkSetJ7FlQ(0x00000390),
                StringDecoder.MkSetJ7FlQ(0x00000390));

            if (rows != null)
            {
                // When several rows carry the owner identifier, the last one wins. With no such
                // row, both owner fields keep their previous values.
                for (i = 0; i < rows.Length; i++)
                {
                    if (rows[i][StringDecoder.MkSetJ7FlQ(0x00000498)].ToString() ==
                        StringDecoder.MkSetJ7FlQ(0x0000046E))
                    {
                        ownerSerial = rows[i][StringDecoder.MkSetJ7FlQ(0x000004B2)].ToString();
                        ownerEncryptedSerial = rows[i][StringDecoder.MkSetJ7FlQ(0x000004CE)].ToString().ToUpper();
                    }
                }
            }
        }

[MethodImpl(MethodImplOptions.NoInlining)]
public static LicenceEntry[] BuildDongleSummaries()
        {
            // Refreshed first because VerifyCodeHash's input depends on the time state.
            timeLimitStatus = ReadTimeLimitState();
            int i; // loop variable
            String idDoJaneltool, data, idFornecido;
            LicenceEntry idIndex;
            DataRow[] rows = config.XMLReadRows(StringDecoder.MkSetJ7FlQ(0x00000390),
                StringDecoder.MkSetJ7FlQ(0x00000390));

            licenceEntries.Clear();
            seenDates.Clear();
            if (rows != null)
            {
                for (i = 0; i < rows.Length; i++)
                {
                    idDoJaneltool = rows[i][StringDecoder.MkSetJ7FlQ(0x00000498)].ToString();
                    data = rows[i][StringDecoder.MkSetJ7FlQ(0x000004B2)].ToString();
                    idFornecido = rows[i][StringDecoder.MkSetJ7FlQ(0x000004CE)].ToString().ToUpper();
                    // Only rows that hash correctly against currentSerial count toward the
                    // entries.
                    if (VerifyCodeHash(idDoJaneltool, data, idFornecido, currentSerial))
                    {
                        // Duplicate data values are skipped even when they come from a different
                        // identifier, so the first verified row with a given data value wins.
                        if (!seenDates.Contains(data))
                        {
                            seenDates.Add(data, null);
                            if (!licenceEntries.Contains(idDoJaneltool))
                            {
                                //cria lista com o dono caso o id que o client esta usando seja
                                //diferente do do janeltool
                                licenceEntries.Add(idDoJaneltool, new LicenceEntry());
                                // This identifier also gets a companion entry, whose Order is
                                // copied from it at the end of this method.
                                if (idDoJaneltool == StringDecoder.MkSetJ7FlQ(0x0000061A))
                                {
                                    LicenceEntry donoJanelTool = new LicenceEntry();
                                    donoJanelTool.Label = StringDecoder.MkSetJ7FlQ(0x0000062C);
                                    licenceEntries.Add(StringDecoder.MkSetJ7FlQ(0x0000062C), donoJanelTool);
                                }
                            }

                            idIndex = (LicenceEntry)licenceEntries[idDoJaneltool];
                            idIndex.Label = idDoJaneltool;

                            // Rows whose data holds a given marker at positions 11 to 14 add the
                            // hexadecimal number at positions 7 to 10 to Order; for example "000A"
                            // adds 10. Data shorter than 15 characters throws, and nothing here
                            // catches it.
                            if (data.Substring(11, 4) == StringDecoder.MkSetJ7FlQ(0x0000063E))
                                idIndex.Order += int.Parse(data.Substring(7, 4), System.Globalization.NumberStyles.HexNumber);
                        }
                    }
                }
            }
            //verifica se no dicionario tem algum cliente que esta usando um mac address valido
            //em um janeltool valido ja q no momento da compra é posivel cadastrar o endereco mac
            //sem uma jay porem ele tem que ter mais pontuacao que todos
            if (!licenceEntries.Contains(StringDecoder.MkSetJ7FlQ(0x0000064A)) &&
                    !String.IsNullOrEmpty(currentSerial))
            {
                licenceEntries.Add(StringDecoder.MkSetJ7FlQ(0x0000064A), new LicenceEntry());
                idIndex = (LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x0000064A)];
                idIndex.Label = StringDecoder.MkSetJ7FlQ(0x0000064A);
                idIndex.Order = 1;
            }

            //adiciona como um cliente que tb pode ter as funcionalidades do software normalmente
            int extraPoints = 0;
            // Ensures this entry exists. It then adds 2 for each of four labels present with a
            // positive Order; the 2 is added on top of any Order that entry already had from the
            // rows.
            if (!licenceEntries.Contains(StringDecoder.MkSetJ7FlQ(0x000002EA)))
            {
                licenceEntries.Add(StringDecoder.MkSetJ7FlQ(0x000002EA), new LicenceEntry());
                idIndex = (LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x000002EA)];
                idIndex.Label = StringDecoder.MkSetJ7FlQ(0x000002EA);
                idIndex.Order = 0;
            }

            foreach (LicenceEntry x1 in licenceEntries.Values)
            {
                if (x1.Label == StringDecoder.MkSetJ7FlQ(0x0000065C) && x1.Order > 0)
                {
                    extraPoints += 2;
                }
                else if (x1.Label == StringDecoder.MkSetJ7FlQ(0x0000066E) && x1.Order > 0)
                {
                    extraPoints += 2;
                }
                else if (x1.Label == StringDecoder.MkSetJ7FlQ(0x00000680) && x1.Order > 0)
                {
                    extraPoints += 2;
                }
                else if (x1.Label == StringDecoder.MkSetJ7FlQ(0x00000692) && x1.Order > 0)
                {
                    extraPoints += 2;
                }
            }

            ((LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x000002EA)]).Order += extraPoints;

            //adiciona como um cliente que tb pode ter as funcionalidades do software normalmente!(arquitetura antiga)
            int legacyPoints = 0;
            // Same scheme for a second aggregate entry, driven by a single label.
            if (!licenceEntries.Contains(StringDecoder.MkSetJ7FlQ(0x00000304)))
            {
                licenceEntries.Add(StringDecoder.MkSetJ7FlQ(0x00000304), new LicenceEntry());
                idIndex = (LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x00000304)];
                idIndex.Label = StringDecoder.MkSetJ7FlQ(0x00000304);
                idIndex.Order = 0;
            }

            foreach (LicenceEntry x1 in licenceEntries.Values)
            {
                if (x1.Label == StringDecoder.MkSetJ7FlQ(0x000006A4) && x1.Order > 0)
                {
                    legacyPoints += 2;
                }
            }

            ((LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x00000304)]).Order += legacyPoints;

            // The Hashtable gives no defined order, so the order of the returned array is not
            // defined either. The array holds the same entry objects as the table.
            i = 0;
            LicenceEntry[] entries = new LicenceEntry[licenceEntries.Count];
            foreach (LicenceEntry x1 in licenceEntries.Values)
            {
                entries[i++] = x1;
                // The companion entry's Order is copied from its source after all points have been
                // added, so both report the same value.
                if (x1.Label == StringDecoder.MkSetJ7FlQ(0x0000062C))
                {
                    LicenceEntry ownerEntry = (LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x0000062C)];
                    LicenceEntry ownerSource = (LicenceEntry)licenceEntries[StringDecoder.MkSetJ7FlQ(0x0000061A)];
                    if (ownerSource != null)
                    {
                        ownerEntry.Label = StringDecoder.MkSetJ7FlQ(0x0000062C);
                        ownerEntry.Order = ownerSource.Order;
                    }
                }
            }
            return entries;
        }
        /// <summary>
        /// Pega o serial do janeltool de 1 em 1 minuto a partir do momento em que é declarado
        /// </summary>

[MethodImpl(MethodImplOptions.NoInlining)]
public static void MonitorDongle()
        {
            uint contadorDeErros = 0;
            // A running background thread reports ThreadState.Background, because Running is zero.
            // The loop therefore continues until the thread enters another state.
            while (monitorThread.ThreadState == System.Threading.ThreadState.Running || monitorThread.ThreadState == System.Threading.ThreadState.Background)
            {
                dongleType = GetDongleStatus();
                if (dongleType == CDongle.DgType.Hinfo)
                {
                    // A successful check resets the consecutive-failure count; other non-None
                    // types leave the count unchanged.
                    contadorDeErros = 0;
                }
                else if (dongleType == CDongle.DgType.None)
                {
                    CLogger.Info(StringDecoder.MkSetJ7FlQ(0x000006B6), dongleType, contadorDeErros);
                    // Reloading may resolve a matching serial and set dongleType back to Hinfo
                    // through the Matrix or dongle resolvers.
                    ReloadConfiguration();
                    if (dongleType != CDongle.DgType.Hinfo) //se nao encontrou o rainbow novamente
                    {
                        // The count starts at 0, so the serial is cleared from the fourth
                        // consecutive failed cycle onward; the count itself is reset only by a
                        // later success.
                        if (contadorDeErros >= 3)
                        {
                            CLogger.Info(StringDecoder.MkSetJ7FlQ(0x00000718), EventLogEntryType.Error);
                            currentSerial = String.Empty;
                        }
                        contadorDeErros++;
                    }
                }

                // One check per minute.
                Thread.Sleep(60000);
            }
        }
    }
}
