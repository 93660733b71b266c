using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;


namespace Telvirex.TWS.Tools
{
    /// <summary>
    /// Convert Audio files
    /// </summary>
    public class CFileConverter
    {
        /// <summary>
        /// External tools executable paths
        /// </summary>
        private String ffmpegexe, speexenc, speexdec;

        /// <summary>
        /// construct a new instance of File converter 
        /// </summary>
        public CFileConverter()
        {
            // Each tool is the appSetting of its name: a full path, or a program name found on the PATH.
            ffmpegexe = ConfigurationManager.AppSettings["FFmpeg"] ?? "ffmpeg";
            speexenc = ConfigurationManager.AppSettings["SpeexEnc"] ?? "speexenc";
            speexdec = ConfigurationManager.AppSettings["SpeexDec"] ?? "speexdec";
        }

        /// <summary>
        /// Permit to get the duration of an audio file
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>duration</returns>
        public int getAudioFileDuration(string fileName)
        {
            int duration = 0;

            try
            {
            String sTimeDuration;

            // On effectue un appel à ffmpeg qui dumpe le résultat dans l'erreur standard.
                using (Process oProcess = new Process())
                {
                oProcess.StartInfo.UseShellExecute = false;
                oProcess.StartInfo.ErrorDialog = false;
                oProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                oProcess.StartInfo.RedirectStandardError = true;
                oProcess.StartInfo.FileName = ffmpegexe;
                oProcess.StartInfo.Arguments = "-i \"" + fileName + "\"";
                oProcess.Start();

                StreamReader reader = oProcess.StandardError;
                // ReadToEnd below still blocks until ffmpeg closes standard error, so the 2000 ms
                // limit only bounds the wait before reading.
                oProcess.WaitForExit(2000);

                String result = reader.ReadToEnd();
                // ffmpeg prints the file details, including "Duration: HH:MM:SS.ss", to standard
                // error; the 11 characters after that label are taken as the time, for example
                // "00:01:05.50".
                sTimeDuration = result.Substring(result.IndexOf("Duration: ") + "Duration: ".Length, "00:00:00.00".Length);
                }

            // Conversion du temps pour le calcul
            if (!string.IsNullOrEmpty(sTimeDuration))
            {
                string[] timeSplit = sTimeDuration.Split(':');
                if (timeSplit.Length >= 3)
                {
                    // The result is in milliseconds, for example 00:01:05.50 gives (0*3600 + 1*60
                    // + 65.50) * 1000 = 65500. The seconds are read with a dot as decimal
                    // separator, whatever the current culture.
                    duration = Convert.ToInt32(((Convert.ToDouble(timeSplit[0]) * 3600) + (Convert.ToDouble(timeSplit[1]) * 60) + Convert.ToDouble(timeSplit[2], CultureInfo.InvariantCulture)) * 1000);
                }
            }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }

            // 0 is returned both for a file whose duration could not be read and after any
            // exception, which is logged.
            return duration;
        }

        /// <summary>
        /// Concat 2 audio files (wav only)
        /// FFmpeg execution with option "-filter_complex concat=n=2:v=0:a=1"
        /// </summary>
        /// <param name="filename1">first file</param>
        /// <param name="filename2">second file</param>
        /// <param name="dstFileName">new concatenate file</param>
        /// <returns>0 if no error</returns>
        public int ConcatFiles(string filename1, string filename2, string dstFileName) {
            int iErrMessageId = 0;

            try
            {
                // Check file extensions
                if (CTools.IsExtInFileName(filename1, ".wav") &&
                    CTools.IsExtInFileName(filename2, ".wav") &&
                    CTools.IsExtInFileName(dstFileName, ".wav"))
                {

                    // On effectue un appel à ffmpeg qui dumpe le résultat dans l'erreur standard.
                    using (Process oProcess = new Process())
                    {
                        oProcess.StartInfo.UseShellExecute = false;
                        oProcess.StartInfo.ErrorDialog = false;
                        oProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        oProcess.StartInfo.RedirectStandardError = true;
                        oProcess.StartInfo.FileName = ffmpegexe;
                        // The concat filter joins the two inputs' audio streams in order (n=2
                        // inputs, no video, one audio), and -y overwrites dstFileName.
                        oProcess.StartInfo.Arguments = "-i \"" + filename1 + "\" -i \"" + filename2 + "\" -filter_complex concat=n=2:v=0:a=1 -y \"" + dstFileName + "\"";
                        oProcess.Start();

                        StreamReader reader = oProcess.StandardError;
                        // The wait is capped at 8000 ms, and the result does not check whether the
                        // output was written.
                        oProcess.WaitForExit(8000);
                    }
                }
                else
                {
                    // -251 marks a file that is not a wav. Any exception returns -1.
                    iErrMessageId = -251;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                iErrMessageId = -1;
            }
            return iErrMessageId;
        }


        /// <summary>
        /// Converte an audio file to another extension format
        /// </summary>
        /// <param name="srcFileName">source file</param>
        /// <param name="dstFileName">target file</param>
        /// <param name="option">execution option</param>
        /// <returns>0 if no error</returns>
        public int convertFile(string srcFileName, string dstFileName, string option, bool waitResult)
        {
            Process process = new Process();

            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            var arguments = new StringBuilder();

            if (CTools.IsExtInFileName(srcFileName, ".wav") && (CTools.IsExtInFileName(dstFileName, ".mp3") || CTools.IsExtInFileName(dstFileName, ".flv")))
            {
                process.StartInfo.FileName = ffmpegexe;
                ClTrace.WriteLine("({0} to {1} by {2})", srcFileName, dstFileName, process.StartInfo.FileName);

                if (option == null)
                    option = "";
                // For flv and mp3 targets the caller's option is overwritten, so it only applies
                // to wav to wav paths that end here.
                if (CTools.IsExtInFileName(dstFileName, ".flv"))
                    option = "-ab 8000 -f flv";
                if (CTools.IsExtInFileName(dstFileName, ".mp3"))
                    option = "-ar 44100 -metadata author=\"TWS 4\"";

                // Placeholders are ordered input, option, output: "-i \"a.wav\" -ab 8000 -f flv -y
                // \"a.flv\"". -y lets ffmpeg overwrite the target.
                arguments.AppendFormat("-i {0} {2} -y {1}", "\"" + srcFileName + "\"", "\"" + dstFileName + "\"", option);
                process.StartInfo.Arguments = arguments.ToString();
                process.Start();
                if (waitResult)
                    process.WaitForExit();
                // 0 only means the encoder was started. It does not mean the conversion succeeded.
                return 0;
            }
            if (CTools.IsExtInFileName(dstFileName, ".wav") && (CTools.IsExtInFileName(srcFileName, ".mp3") || CTools.IsExtInFileName(srcFileName, ".flv")))
            {
                process.StartInfo.FileName = ffmpegexe;
                ClTrace.WriteLine("({0} to {1} by {2})", srcFileName, dstFileName, process.StartInfo.FileName);

                if (option == null)
                    option = "-ac 1 -ar 8000 -ab 16K";

                arguments.AppendFormat("-i {0} {2} -y {1}", "\"" + srcFileName + "\"", "\"" + dstFileName + "\"", option);
                process.StartInfo.Arguments = arguments.ToString();
                process.Start();
                if (waitResult)
                    process.WaitForExit();
                return 0;

            }

            if (CTools.IsExtInFileName(srcFileName, ".wav") && CTools.IsExtInFileName(dstFileName, ".spx"))
            {
                process.StartInfo.FileName = speexenc;
                ClTrace.WriteLine("({0} to {1} by {2})", srcFileName, dstFileName, process.StartInfo.FileName);

                if (option == null)
                    option = "-n --quality 6 --comp 10";

                // speexenc takes input then output paths, with options after them.
                arguments.AppendFormat("{0} {1} {2}", "\"" + srcFileName + "\"", "\"" + dstFileName + "\"", option);
                process.StartInfo.Arguments = arguments.ToString();
                process.Start();
                if (waitResult)
                    process.WaitForExit();
                return 0;

            }

            if (CTools.IsExtInFileName(srcFileName, ".spx") && CTools.IsExtInFileName(dstFileName, ".wav"))
            {
                process.StartInfo.FileName = speexdec;
                ClTrace.WriteLine("({0} to {1} by {2})", srcFileName, dstFileName, process.StartInfo.FileName);

                if (option == null)
                    option = "--mono --rate 8000";

                arguments.AppendFormat("{0} {1} {2}", "\"" + srcFileName + "\"", "\"" + dstFileName + "\"", option);
                process.StartInfo.Arguments = arguments.ToString();
                process.Start();
                if (waitResult)
                    process.WaitForExit();
                return 0;

            }

            if (CTools.IsExtInFileName(srcFileName, ".spx") && CTools.IsExtInFileName(dstFileName, ".mp3"))
            {
                // Conversion du fichier .spx vers le fichier .mp3
                // 1 - Conversion spx => wav
                String fichierEncodageTemp = srcFileName.Substring(0, srcFileName.Length - 4) + ".wav";

                process.StartInfo.FileName = speexdec;
                ClTrace.WriteLine("({0} to {1} by {2})", srcFileName, dstFileName, process.StartInfo.FileName);

                // The caller's option is ignored in this two-step path, and each step sets its
                // own. Both steps are always waited for, whatever waitResult says, because the
                // intermediate wav is read by ffmpeg and then deleted.
                option = "--mono --rate 8000";
                arguments.AppendFormat("{0} {1} {2}", "\"" + srcFileName + "\"", "\"" + fichierEncodageTemp + "\"", option);
                process.StartInfo.Arguments = arguments.ToString();
                process.Start();
                process.WaitForExit();

                // 2 - Conversion wav vers mp3
                process.StartInfo.FileName = ffmpegexe;
                option = "";
                arguments = new StringBuilder();
                arguments.AppendFormat("-i {0} {2} -y {1}", "\"" + fichierEncodageTemp + "\"", "\"" + dstFileName + "\"", option);
                process.StartInfo.Arguments = arguments.ToString();
                // The same Process object is started again with the new settings, once speexdec
                // has finished writing the intermediate wav.
                process.Start();
                process.WaitForExit();

                if (File.Exists(fichierEncodageTemp))
                {
                    // The one-second pause comes before deleting files the encoders have just
                    // used.
                    Thread.Sleep(1000);
                    File.Delete(fichierEncodageTemp);
                }

                return 0;
            }

            if (CTools.IsExtInFileName(srcFileName, ".mp3") && CTools.IsExtInFileName(dstFileName, ".spx"))
            {
                // Conversion du fichier .mp3 vers le fichier .spx
                // 1 - Conversion mp3 => wav
                String fichierTemp = srcFileName.Substring(0, srcFileName.Length - 4) + ".wav";
                int iErrMessageId = 0;

                // An existing wav with the same base name is reused as the intermediate file and
                // is deleted at the end like a freshly made one.
                if (!File.Exists(fichierTemp))
                {
                    // The same option is passed to both steps. A null option lets each step use
                    // its own default. Both steps are waited for, since the wav is deleted below.
                    iErrMessageId = convertFile(srcFileName, fichierTemp, option, true);
                }

                // 2 - Conversion wav vers spx
                if (iErrMessageId == 0 && File.Exists(fichierTemp))
                {
                    Thread.Sleep(1000);
                    iErrMessageId = convertFile(fichierTemp, dstFileName, option, true);
                }

                // 3 - Suppression du fichier temporaire wav

                if (File.Exists(fichierTemp))
                {
                    Thread.Sleep(1000);
                    File.Delete(fichierTemp);
                }

                return iErrMessageId;
            }

            if (CTools.IsExtInFileName(srcFileName, ".wav") && CTools.IsExtInFileName(dstFileName, ".wav"))
            {
                // The temporary file is the source name with its last four characters replaced by
                // ".MP3", so a wav to wav call goes through mp3 and back.
                String fichierTemp = srcFileName.Substring(0, srcFileName.Length - 4) + ".MP3";
                // It starts at -1, so if the temporary MP3 already exists, no conversion runs and
                // -1 is returned.
                int iErrMessageId = -1;

                // 2 - Conversion wav => mp3
                // Both steps are waited for, since the source and the temporary mp3 are deleted
                // after them.
                if (!File.Exists(fichierTemp))
                {
                    iErrMessageId = convertFile(srcFileName, fichierTemp, option, true);
                }

                // 3 - Suppressions des fichiers d'origine qui ne pourront pas être rejoués par un client léger type webRTC
                if (iErrMessageId == 0 && File.Exists(fichierTemp))
                {
                    // The source wav is deleted before the mp3 is converted back to wav, so it is
                    // gone even if that second step fails. When source and target share a name,
                    // the target takes its place.
                    if (File.Exists(srcFileName))
                    {
                        Thread.Sleep(1000);
                        File.Delete(srcFileName);
                    }

                    // Conversion mp3 => wav
                    Thread.Sleep(1000);
                    iErrMessageId = convertFile(fichierTemp, dstFileName, option, true);
                }

                // 4 - Suppression du fichier temporaire mp3
                if (File.Exists(fichierTemp))
                {
                    Thread.Sleep(1000);
                    File.Delete(fichierTemp);
                }

                return iErrMessageId;
            }
            // -1 is returned for any pair of extensions with no conversion path.
            return -1;
        }
    }
}
