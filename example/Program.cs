using System;
using System.Globalization;

namespace LORNEVEX.Ingenico.Example
{
    /// <summary>
    /// Un paiement du montant donné : dotnet run --project example -- 12.50
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var api = new C3AgentApi();

            // Abonnements avant Open : le terminal les reçoit à Open
            api.Display += (posDisplay, displayOptions) =>
            {
                Console.WriteLine("TERMINAL : " + posDisplay);
                // Answering VAL as soon as the terminal waits for Valider or Annuler lets the
                // example run with nobody at the terminal.
                if (displayOptions == C3AgentApi.DisplayOptions.WAIT_VAL_ANN)
                {
                    api.SendKey(C3AgentApi.KeyCodes.VAL);
                }
            };
            // Both confirmations always answer VAL, so this program never refuses what the
            // terminal asks to confirm.
            api.SalesConfirmation += () => C3AgentApi.KeyCodes.VAL;
            api.Security += () => C3AgentApi.KeyCodes.VAL;
            api.PaymentResult += (status, details, customerTicket, merchantTicket) =>
            {
                Console.WriteLine("Paiement : {0}, montant {1:0.00}, {2}", status, details.Amount, details.StrError);
                Console.WriteLine(customerTicket);
                Console.WriteLine(merchantTicket);
            };

            api.Open("01");
            // Le paiement tourne sur son propre thread : le programme se termine quand il a répondu
            api.Payment(double.Parse(args[0], CultureInfo.InvariantCulture));
        }
    }
}
