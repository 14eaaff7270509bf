/*
 * Tests that drive C3AgentApi against the in-process terminal through its events. The constructor
 * subscribes cashier handlers that read the fields cardKey, securityKey and transactionNumber each
 * time the terminal asks, so a test sets those fields before starting an operation. Await turns a
 * result event into a return value: it subscribes, starts the operation and blocks for at most
 * Wait. xUnit builds a new instance for each test, so every test starts with a fresh api and
 * default answers. ConsoleUntil captures console output for results that the tests check through
 * the console.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static LORNEVEX.Ingenico.C3AgentApi;

namespace LORNEVEX.Ingenico.Tests
{
    /// <summary>
    /// Une seule classe : Open lit un fichier du répertoire courant, et xunit lance les classes en parallèle
    /// </summary>
    public class C3AgentApiTests
    {
        /// <summary>
        /// Upper bound for each awaited event and console wait. A silent terminal fails the assert
        /// in Await instead of hanging the test.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private readonly C3AgentApi api = new C3AgentApi();
        private KeyCodes cardKey = KeyCodes.VAL;
        private KeyCodes securityKey = KeyCodes.VAL;
        /// <summary>
        /// An empty number matches no recorded transaction in the shown terminal, so a Cancel that
        /// never sets this field is refused.
        /// </summary>
        private string transactionNumber = "";

        public C3AgentApiTests()
        {
            // La caisse s'abonne avant Open : C3Callbacks prend les handlers à Open
            api.Display += (posDisplay, displayOptions) =>
            {
                // Only the WAIT_VAL_ANN display gets a key. In the shown terminal that display is
                // the card prompt, where VAL means a card was presented and any other key means
                // the payment was abandoned.
                if (displayOptions == DisplayOptions.WAIT_VAL_ANN)
                {
                    api.SendKey(cardKey);
                }
            };
            api.SalesConfirmation += () => KeyCodes.VAL;
            api.Security += () => securityKey;
            // Answers the cancellation prompt for a transaction number with the current field
            // value and VAL.
            api.GetString += (string posDisplay, DisplayOptions displayOptions, out string str) =>
            {
                str = transactionNumber;
                return KeyCodes.VAL;
            };
        }

        /// <summary>
        /// The handler is subscribed before start, so a result raised quickly is not missed.
        /// Handlers stay subscribed, so a later call in the same test raises earlier handlers
        /// again. TrySetResult ignores those repeats, where SetResult would throw.
        /// </summary>
        private static T Await<T>(Action<Action<T>> subscribe, Action start)
        {
            var result = new TaskCompletionSource<T>();
            subscribe(details => result.TrySetResult(details));
            start();
            Assert.True(result.Task.Wait(Wait), "pas de réponse");
            return result.Task.Result;
        }

        private (PaymentStatus Status, PaymentDetails Details, string CustomerTicket, string MerchantTicket) Pay(double amount)
        {
            // Packs the four event arguments into one tuple so a test can check status, details
            // and both tickets.
            return Await<(PaymentStatus, PaymentDetails, string, string)>(f => api.PaymentResult += (s, d, c, m) => f((s, d, c, m)), () => api.Payment(amount));
        }

        private PaymentStatus Credit(double amount)
        {
            return Await<PaymentStatus>(f => api.CreditResult += (s, d, c, m) => f(s), () => api.Credit(amount));
        }

        private PaymentStatus Cancel(double amount)
        {
            return Await<PaymentStatus>(f => api.CancelResult += (s, d, c, m) => f(s), () => api.Cancel(amount));
        }

        /// <summary>
        /// Console.SetOut affects the whole process. Tests of one class run one at a time in xUnit,
        /// so the swapped writer is not shared with another test.
        /// </summary>
        private static string ConsoleUntil(string expected, Action start)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            TextWriter synchronized = TextWriter.Synchronized(output);
            // Reads under a lock on the writer that the output goes through, because output can be
            // written from another thread.
            Func<string> read = () => { lock (synchronized) { return output.ToString(); } };
            Console.SetOut(synchronized);
            try
            {
                start();
                // With an empty expected string, the wait ends as soon as start returns. A timeout
                // is not asserted here: the text gathered so far is returned either way.
                SpinWait.SpinUntil(() => read().Contains(expected), Wait);
                return read();
            }
            finally
            {
                // Restores the console even when start throws, for example when an assert inside
                // Await fails.
                Console.SetOut(console);
            }
        }

        [Fact]
        public void OpenReadsThePropertiesFileWhenPresent()
        {
            // A lambda, so each call subscribes a new handler before reading MerchantTicket.
            Func<string> versionExt = () => Await<C3VersionDetails>(f => api.C3VersionResult += d => f(d), api.GetC3VersionExt).MerchantTicket;

            api.Open("01");
            // With no properties file in the current directory, the test expects the default
            // address.
            Assert.Contains("C3netAddress=localhost:9518", versionExt());

            // Includes a comment line, a blank line and spaces around '=' to check that those are
            // skipped or trimmed.
            File.WriteAllText("c3agent-example.properties", "# terminal de test\n\nC3netAddress = localhost:9600\nLog4netLevel=ALL\nWaitingForDeviceTimeout=2000\n");
            try
            {
                api.Open("02");
                string ticket = versionExt();
                Assert.Contains("TPV 02", ticket);
                Assert.Contains("C3netAddress=localhost:9600", ticket);
                Assert.Contains("WaitingForDeviceTimeout=2000", ticket);
            }
            finally
            {
                // Deleted in finally so that later tests find no properties file.
                File.Delete("c3agent-example.properties");
            }
        }

        [Fact]
        public void AutoTestSucceeds()
        {
            api.Open("01");
            // "0000" is error code 0 written as four digits.
            Assert.Equal("0000", Await<AutoTestDetails>(f => api.AutoTestResult += d => f(d), api.AutoTest).C3Error);
        }

        [Fact]
        public void InitSucceeds()
        {
            api.Open("01");
            Assert.Equal("0000", Await<InitDetails>(f => api.InitResult += d => f(d), api.Init).C3Error);
        }

        [Fact]
        public void PingAxisSucceeds()
        {
            api.Open("01");
            Assert.Equal("0000", Await<InitDetails>(f => api.PingAxisResult += d => f(d), api.PingAxis).C3Error);
        }

        [Fact]
        public void LocalDownloadReportsOnItsOwnEvent()
        {
            bool init = false;
            api.InitResult += d => init = true;
            api.Open("01");
            Assert.Equal("0000", Await<InitDetails>(f => api.LocalDownloadResult += d => f(d), api.LocalDownload).C3Error);
            // LocalDownload also answers with InitDetails, but only on its own event: the
            // InitResult handler must stay silent.
            Assert.False(init);
        }

        [Fact]
        public void PaymentIsAcceptedWithItsTickets()
        {
            api.Open("01");
            var payment = Pay(12.5);
            Assert.Equal(PaymentStatus.Success, payment.Status);
            Assert.Equal(12.5, payment.Details.Amount);
            // The tickets show the amount with two decimals.
            Assert.Contains("12.50", payment.CustomerTicket);
            Assert.Contains("12.50", payment.MerchantTicket);
        }

        [Fact]
        public void PaymentAbandonedGivesAnErrorWithoutTickets()
        {
            cardKey = KeyCodes.ANN;
            api.Open("01");
            var payment = Pay(12.5);
            Assert.Equal(PaymentStatus.Error, payment.Status);
            Assert.NotEqual("0000", payment.Details.C3Error);
            Assert.NotEmpty(payment.Details.StrError);
            Assert.Equal(12.5, payment.Details.Amount);
            // String concatenation treats null as empty, so this accepts tickets that are either
            // null or empty.
            Assert.Equal("", payment.CustomerTicket + payment.MerchantTicket);
        }

        [Fact]
        public void CreditNeedsTheSecurityAnswer()
        {
            api.Open("01");
            Assert.Equal(PaymentStatus.Success, Credit(20));
            securityKey = KeyCodes.ANN;
            // Credit asks for the security answer, and ANN makes the terminal refuse the credit.
            Assert.Equal(PaymentStatus.Error, Credit(20));
        }

        [Fact]
        public void CancelTakesBackAPaymentByItsNumber()
        {
            api.Open("01");
            // Takes the digits after "TRANSACTION " on the customer ticket. The amount must then
            // be the same, because the shown terminal refuses a different one.
            transactionNumber = Regex.Match(Pay(12.5).CustomerTicket, @"TRANSACTION (\d+)").Groups[1].Value;
            Assert.Equal(PaymentStatus.Success, Cancel(12.5));
        }

        [Fact]
        public void CancelWithoutTransactionNumberFails()
        {
            api.Open("01");
            Pay(12.5);
            Assert.Equal(PaymentStatus.Error, Cancel(12.5));
        }

        [Fact]
        public void GetC3VersionGivesItsTicket()
        {
            api.Open("01");
            var version = Await<C3VersionDetails>(f => api.C3VersionResult += d => f(d), api.GetC3Version);
            Assert.Equal("1", version.TicketAvailable);
            Assert.Contains("VERSION", version.MerchantTicket);
        }

        [Fact]
        public void TicketReprintPrintsTheLastPaymentTicket()
        {
            api.Open("01");
            string ticket = Pay(12.5).CustomerTicket;
            // Await blocks until TicketReprintResult is raised, so the empty expected string loses
            // no output.
            string output = ConsoleUntil("", () => Await<InitDetails>(f => api.TicketReprintResult += d => f(d), api.TicketReprint));
            // The ticket lines were joined with Environment.NewLine, so splitting on it gives them
            // back one by one.
            foreach (string line in ticket.Split(Environment.NewLine))
            {
                Assert.Contains(line, output);
            }
        }

        [Fact]
        public void TicketReprintWithoutTicketFails()
        {
            bool reprinted = false;
            api.TicketReprintResult += d => reprinted = true;
            api.Open("01");
            // No payment has been made, so there is no ticket to reprint. The test expects a
            // console line with a non-empty error text and no result event.
            Assert.Matches(@"ADM_TICKETREPRINT : StrError = \S", ConsoleUntil("ADM_TICKETREPRINT", api.TicketReprint));
            Assert.False(reprinted);
        }
    }
}
