// Stand-in for Ingenico's C3net client, the C3net server and the payment terminal: the terminal runs
// in process, talks to the cashier and the customer only through the callbacks it was given, and
// computes every answer from what it was given and what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace C3Agent.Interface.C3net
{
    public class C3ApiInterfaceNet : C3ApiInterface
    {
        private const int Ok = 0, InvalidAmount = 1, Abandoned = 2, TimedOut = 3, Refused = 4, UnknownTransaction = 5, OtherAmount = 6, NoTicket = 7;

        private static readonly string[] Reasons =
        {
            "OK", "MONTANT INVALIDE", "OPERATION ABANDONNEE", "DELAI DEPASSE", "OPERATION REFUSEE",
            "TRANSACTION INCONNUE", "MONTANT DIFFERENT", "PAS DE TICKET"
        };

        private readonly IC3ApiCallbacks callbacks;
        private readonly C3ApiParams parameters;

        /// <summary>
        /// Transactions acceptées et non annulées : numéro, montant en centimes
        /// </summary>
        private readonly Dictionary<string, int> transactions = new Dictionary<string, int>();
        private int lastNumber;
        private string lastTicket;

        public C3ApiInterfaceNet(IC3ApiCallbacks callbacks, C3ApiParams parameters)
        {
            this.callbacks = callbacks;
            this.parameters = parameters;
        }

        public C3ApiC3RspnExt processC3AutoTest(string tpvNumber)
        {
            return Answer(Ok, 0, "", "", "");
        }

        public C3ApiC3RspnExt processC3Init(string tpvNumber)
        {
            return Answer(Ok, 0, "", "", "");
        }

        public C3ApiC3RspnExt processC3PingAxis(string tpvNumber)
        {
            return Answer(Ok, 0, "", "", "");
        }

        public C3ApiC3RspnExt processC3LocalDownload(string tpvNumber)
        {
            return Answer(Ok, 0, "", "", "");
        }

        public C3ApiC3RspnExt processC3Version(string tpvNumber)
        {
            return Version("");
        }

        public C3ApiC3RspnExt processC3VersionExt(string tpvNumber)
        {
            return Version(Environment.NewLine + "TPV " + tpvNumber
                + Environment.NewLine + "C3netAddress=" + parameters.C3netAddress
                + Environment.NewLine + "WaitingForDeviceTimeout=" + parameters.WaitingForDeviceTimeout);
        }

        public C3ApiC3RspnExt processC3TicketReprint(string tpvNumber)
        {
            if (lastTicket == null)
            {
                return Answer(NoTicket, 0, "", "", "");
            }

            string file = Path.GetTempFileName();
            File.WriteAllText(file, lastTicket);
            callbacks.printTicket(file);
            File.Delete(file);
            return Answer(Ok, 0, "", "", "");
        }

        public C3ApiC3RspnExt processC3Debit(string tpvNumber, string cashNumber, int amount, string currencyCode, string privateData, string userData1, string userData2)
        {
            return Transaction(tpvNumber, "DEBIT", amount, currencyCode, userData1, userData2, callbacks.getSalesConfirmation);
        }

        public C3ApiC3RspnExt processC3Refund(string tpvNumber, string cashNumber, int amount, string currencyCode, string privateData, string userData1, string userData2)
        {
            return Transaction(tpvNumber, "CREDIT", amount, currencyCode, userData1, userData2, callbacks.getSecurity);
        }

        public C3ApiC3RspnExt processC3Cancellation(string tpvNumber, string cashNumber, int amount, string currencyCode, string privateData, string userData1, string userData2)
        {
            string number = "";
            int error = Refused;

            if (callbacks.getSecurity() == Constants.KeyCodes.VAL)
            {
                if (callbacks.getString(out number, 10, "NUMERO DE TRANSACTION ?") != Constants.KeyCodes.VAL)
                {
                    error = Abandoned;
                }
                else if (number == null || !transactions.ContainsKey(number))
                {
                    error = UnknownTransaction;
                }
                else
                {
                    error = transactions[number] == amount ? Ok : OtherAmount;
                }
            }

            C3ApiC3RspnExt answer = Answer(error, amount, currencyCode, userData1, userData2);

            if (error == Ok)
            {
                transactions.Remove(number);
                Tickets(answer, tpvNumber, "ANNULATION", number);
            }
            return answer;
        }

        /// <summary>
        /// Débit ou crédit : montant, carte, puis confirmation
        /// </summary>
        private C3ApiC3RspnExt Transaction(string tpvNumber, string operation, int amount, string currencyCode, string userData1, string userData2, Func<Constants.KeyCodes> confirmation)
        {
            int error = (amount <= 0) ? InvalidAmount : WaitCard(amount, currencyCode);

            if ((error == Ok) && (confirmation() != Constants.KeyCodes.VAL))
            {
                error = Refused;
            }

            C3ApiC3RspnExt answer = Answer(error, amount, currencyCode, userData1, userData2);

            if (error == Ok)
            {
                string number = (++lastNumber).ToString();
                transactions.Add(number, amount);
                Tickets(answer, tpvNumber, operation, number);
            }
            return answer;
        }

        private int WaitCard(int amount, string currencyCode)
        {
            callbacks.display(FormatAmount(amount, currencyCode) + Environment.NewLine + "PRESENTER CARTE", Constants.DisplayOptions.WAIT_VAL_ANN);

            DateTime deadline = DateTime.Now.AddMilliseconds(parameters.WaitingForDeviceTimeout);

            while (!callbacks.keyAvailable())
            {
                if (DateTime.Now >= deadline)
                {
                    return TimedOut;
                }
                Thread.Sleep(10);
            }
            return (callbacks.getKey() == Constants.KeyCodes.VAL) ? Ok : Abandoned;
        }

        private void Tickets(C3ApiC3RspnExt answer, string tpvNumber, string operation, string number)
        {
            string lines = string.Join(Environment.NewLine,
                "TPV " + tpvNumber,
                answer.DateTrns + " " + answer.HeureTrns,
                operation,
                "MONTANT " + FormatAmount(int.Parse(answer.Amount), answer.CurrencyCode),
                "TRANSACTION " + number);

            answer.CustomerTicket = "TICKET CLIENT" + Environment.NewLine + lines;
            answer.MerchantTicket = "TICKET COMMERCANT" + Environment.NewLine + lines;
            answer.IsTicketAvailable = true;
            answer.TicketAvailable = "1";
            lastTicket = answer.CustomerTicket;
        }

        private C3ApiC3RspnExt Version(string settings)
        {
            C3ApiC3RspnExt answer = Answer(Ok, 0, "", "", "");
            answer.IsTicketAvailable = true;
            answer.TicketAvailable = "1";
            answer.MerchantTicket = "TERMINAL STAND-IN C3Agent.Interface" + Environment.NewLine
                + "VERSION " + typeof(C3ApiInterfaceNet).Assembly.GetName().Version + settings;
            return answer;
        }

        private static string FormatAmount(int amount, string currencyCode)
        {
            return (amount / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " " + currencyCode;
        }

        private static C3ApiC3RspnExt Answer(int error, int amount, string currencyCode, string userData1, string userData2)
        {
            DateTime now = DateTime.Now;

            return new C3ApiC3RspnExt
            {
                C3ErrorInt = error,
                C3Error = error.ToString("0000"),
                StrError = Reasons[error],
                ResponseCode = (error == Ok) ? "00" : "",
                Amount = amount.ToString(CultureInfo.InvariantCulture),
                CurrencyCode = currencyCode,
                UserData1 = userData1,
                UserData2 = userData2,
                DateTrns = now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                HeureTrns = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture)
            };
        }
    }
}
