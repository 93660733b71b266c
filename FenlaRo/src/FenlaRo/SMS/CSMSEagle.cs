/*
 * Talks to an SMSEagle device over HTTP GET, with SMSData supplying the host, login and message
 * fields. SendRequest carries every call, and its plain-text reply is either returned raw, split
 * into a status and message id, or parsed as semicolon-separated CSV into SMSData records. Parsing
 * depends on csvHeaders matching the device's column order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using TWS_Database;

namespace FenlaRo.SMS
{
    public class CSMSEagle: CSMSController
    {
        /// <summary>
        /// Column order of the CSV reply; the parser finds each field's position here, so these
        /// names must stay in the device's order.
        /// </summary>
        string[] csvHeaders = new string[] { "UpdatedInDB", "ReceivingDateTime", "Text", "SenderNumber", "Coding", "UDH", "SMSCNumber", "Class", "TextDecoded", "ID", "RecipientID", "Processed", "id_folder", "readed" };

        /// <summary>
        /// Puts paramValues into the query string of a GET to url and returns the whole response
        /// body as text; network errors are not caught.
        /// </summary>
        private string SendRequest(string url, NameValueCollection paramValues)
        {
            string respText = "";

            var request = new WebClient();
            request.QueryString = paramValues;
            var stream = request.OpenRead(url);
            var reader = new StreamReader(stream);
            respText = reader.ReadToEnd();

            stream.Close();
            reader.Close();

            return respText;
        }

        /// <summary>
        /// Asks for at most one inbox message from the first mobile number, starting at
        /// sdata.smsid, and returns the unparsed reply in InfoMessage.
        /// </summary>
        public override CResult ReadSMS(SMSData sdata)
        {
            CResult result = new CResult();

            string url = "http://" + sdata.host  + "/index.php/http_api/read_sms";

            NameValueCollection poolParams = new NameValueCollection();

            poolParams.Add("login", sdata.username);
            poolParams.Add("pass", sdata.password);
            poolParams.Add("from", sdata.mobileNumbers[0]);
            poolParams.Add("idfrom", sdata.smsid);
            poolParams.Add("folder", "inbox");
            poolParams.Add("limit", "1");
            
            result.InfoMessage = SendRequest(url, poolParams);
            return result;
        }

        
       

        /// <summary>
        /// Sends textContent to the first mobile number only, so mobileNumbers must hold at least
        /// one entry.
        /// </summary>
        public override CResult SendSMS(SMSData sdata)
        {
            CResult result = new CResult();
            string url = "http://" + sdata.host + "/index.php/http_api/send_sms";

            NameValueCollection sendParams = new NameValueCollection();

            sendParams.Add("login", sdata.username);
            sendParams.Add("pass", sdata.password);
            sendParams.Add("to", sdata.mobileNumbers[0]);
            sendParams.Add("message", sdata.textContent);
            
            result.InfoMessage = SendRequest(url, sendParams);

            if (!string.IsNullOrEmpty(result.InfoMessage))
            {
                // The reply is split on ';': the first part becomes statuscode, and the text after
                // '=' in the second part, minus trailing newlines, becomes smsid; for "A;id=42\n"
                // that gives statuscode "A" and smsid "42".
                var srecords = result.InfoMessage.Split(';');
                if (srecords != null && srecords.Length > 0)
                {
                    sdata.statuscode = srecords[0];
                    sdata.smsid = srecords.Length > 1 && !string.IsNullOrEmpty(srecords[1]) && srecords[1].Split('=').Length > 1 ? srecords[1].Split('=')[1].TrimEnd('\n') : "";
                }
            }


            return result;
        }

        /// <summary>
        /// Polls the inbox with limit 1, so at most one message comes back per call; Result stays
        /// unset when nothing parses.
        /// </summary>
        public override CResult<SMSData[]> GetUnreadSMS(SMSData sdata)
        {
            CResult<SMSData[]> result = new CResult<SMSData[]>();

            string url = "http://" + sdata.host + "/index.php/http_api/read_sms";

            NameValueCollection poolParams = new NameValueCollection();

            poolParams.Add("login", sdata.username);
            poolParams.Add("pass", sdata.password);
            poolParams.Add("folder", "inbox");
            poolParams.Add("limit", "1");

            string respText = SendRequest(url, poolParams);
            SMSData[] smslist = ConvertCSVToSMSData(respText);
            if (smslist != null && smslist.Length > 0)
            {
                result.Result = smslist;    
            }
            
            

            return result;
        }

        /// <summary>
        /// Returns null rather than an empty array when no data rows are found.
        /// </summary>
        private SMSData[] ConvertCSVToSMSData(string response)
        {
            List<SMSData> res = new List<SMSData>();
            int count = 0;

            using (Stream stream = GenerateStreamFromString(response))
            {
                var csvReader = new Microsoft.VisualBasic.FileIO.TextFieldParser(stream, Encoding.UTF8);
                

                csvReader.Delimiters = new string[] { ";" };
                while (true)
                {
                    var fields = csvReader.ReadFields();
                    // The first record read is the header row and is skipped; an empty reply
                    // returns null on the next read and ends the loop.
                    if (count++ == 0)
                        continue;

                    if (fields == null)
                        break;

                    SMSData sd = new SMSData();

                    // Positions come from csvHeaders: SenderNumber is index 3, ID 9,
                    // ReceivingDateTime 1 and TextDecoded 8.
                    sd.mobileNumbers = new string[1] { fields[this.csvHeaders.ToList<string>().FindIndex(h => h == "SenderNumber")] };
                    sd.smsid = fields[this.csvHeaders.ToList<string>().FindIndex(h => h == "ID")];
                    // ParseExact throws FormatException if the device sends any other date layout.
                    sd.sendAt = DateTime.ParseExact(fields[this.csvHeaders.ToList<string>().FindIndex(h => h == "ReceivingDateTime")], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    sd.textContent = fields[this.csvHeaders.ToList<string>().FindIndex(h => h == "TextDecoded")];
                    
                    res.Add(sd);

                    Console.WriteLine("{0} field(s)", fields.Length);
                }
            }

            if (res == null || res.Count == 0)
                return null;

            return res.ToArray();
        }

        /// <summary>
        /// Writes s as UTF-8 into a MemoryStream and rewinds it; the writer is only flushed,
        /// because disposing it would also close the stream.
        /// </summary>
        private Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
