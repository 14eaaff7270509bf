// Stand-in for Ingenico's C3 client API (assembly C3Agent.Interface): only the types and members
// that LORNEVEX.Ingenico.C3Agent uses. The real assembly replaces it by reference.
using System;
using System.IO;
using System.Linq;

namespace C3Agent.Interface
{
    public static class Constants
    {
        public enum KeyCodes
        {
            ANN = 65,
            COR = 69,
            VAL = 18,
            NUMERIC_0 = 48,
            NUMERIC_1 = 49,
            NUMERIC_2 = 50,
            NUMERIC_3 = 51,
            NUMERIC_4 = 52,
            NUMERIC_5 = 53,
            NUMERIC_6 = 54,
            NUMERIC_7 = 55,
            NUMERIC_8 = 56,
            NUMERIC_9 = 57
        }

        public enum DisplayOptions
        {
            WAIT_NONE = 0,
            WAIT_KEY = 1,
            WAIT_1SEC = 2,
            WAIT_NUM = 136,
            WAIT_VAL = 129,
            WAIT_VAL_ANN = 131,
            WAIT_COR = 132,
            WAIT_ANN = 130,
            BREAKABLE = 194,
            WAIT_VAL_ANN_COR = 135
        }

        public enum Log4netLevels
        {
            ALL
        }
    }

    /// <summary>
    /// Ce que le terminal demande à la caisse : touches, confirmations, saisies, affichages et tickets
    /// </summary>
    public interface IC3ApiCallbacks
    {
        Constants.KeyCodes getKey();
        bool keyAvailable();
        Constants.KeyCodes getSecurity();
        Constants.KeyCodes getSalesConfirmation();
        Constants.KeyCodes getString(out string str, int maxlen, string msg);
        void display(string posDisplay, Constants.DisplayOptions displayOptions);

        /// <param name="ticket">Chemin d'un fichier texte qui contient le ticket</param>
        void printTicket(string ticket);
    }

    public class C3ApiParams
    {
        public C3ApiParams()
        {
        }

        /// <summary>
        /// Lit les lignes clé=valeur d'un fichier de propriétés (lignes vides et commentaires # ignorés)
        /// </summary>
        public C3ApiParams(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName).Select(l => l.Trim()))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                string[] pair = line.Split('=', 2);
                string value = pair[1].Trim();

                switch (pair[0].Trim())
                {
                    case "C3netAddress": C3netAddress = value; break;
                    case "Log4netLevel": Log4netLevel = Enum.Parse<Constants.Log4netLevels>(value); break;
                    case "WaitingForDeviceTimeout": WaitingForDeviceTimeout = int.Parse(value); break;
                }
            }
        }

        public string C3netAddress { get; set; }
        public Constants.Log4netLevels Log4netLevel { get; set; }

        /// <summary>
        /// Attente d'une touche du terminal, en millisecondes
        /// </summary>
        public int WaitingForDeviceTimeout { get; set; }
    }

    public class C3ApiC3RspnExt
    {
        public string C3Error { get; set; }
        public int C3ErrorInt { get; set; }
        public string StrError { get; set; }

        /// <summary>
        /// Montant en centimes
        /// </summary>
        public string Amount { get; set; }
        public string ResponseCode { get; set; }
        public string CurrencyCode { get; set; }
        public string DateTrns { get; set; }
        public string HeureTrns { get; set; }
        public string CustomerTicket { get; set; }
        public string MerchantTicket { get; set; }
        public string UserData1 { get; set; }
        public string UserData2 { get; set; }
        public bool IsTicketAvailable { get; set; }
        public string TicketAvailable { get; set; }
        public string Iso2 { get; set; }

        public override string ToString()
        {
            return string.Join(" ", GetType().GetProperties().Select(p => p.Name + "=\"" + p.GetValue(this) + "\""));
        }
    }

    public interface C3ApiInterface
    {
        C3ApiC3RspnExt processC3AutoTest(string tpvNumber);
        C3ApiC3RspnExt processC3Init(string tpvNumber);
        C3ApiC3RspnExt processC3Version(string tpvNumber);
        C3ApiC3RspnExt processC3VersionExt(string tpvNumber);
        C3ApiC3RspnExt processC3PingAxis(string tpvNumber);
        C3ApiC3RspnExt processC3TicketReprint(string tpvNumber);
        C3ApiC3RspnExt processC3LocalDownload(string tpvNumber);
        C3ApiC3RspnExt processC3Debit(string tpvNumber, string cashNumber, int amount, string currencyCode, string privateData, string userData1, string userData2);
        C3ApiC3RspnExt processC3Refund(string tpvNumber, string cashNumber, int amount, string currencyCode, string privateData, string userData1, string userData2);
        C3ApiC3RspnExt processC3Cancellation(string tpvNumber, string cashNumber, int amount, string currencyCode, string privateData, string userData1, string userData2);
    }
}
