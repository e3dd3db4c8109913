/*
 * Tests ForwardingViewModel and the small dialog view models. Loaded stores a forwarding
 * configuration document on the responder and has a new view model read it. Stored parses the
 * document back, so a test sees what the view model last PUT, and Puts counts those PUTs. The
 * Managers hook OnShow plays the user's part whenever a dialog opens, and Log records each show
 * and close. DialogTests checks the input rules and results of the number, delay, transfer and
 * certificate dialogs without the server.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Web.Client.Tests;
using IpPbx.Web.Model;
using Newtonsoft.Json;
using Xunit;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>
    /// Same collection as the other Host users, so the responder and display are never used by two
    /// classes at once.
    /// </summary>
    [Collection("Host")]
    public class ForwardingTests
    {
        private readonly Host host;

        public ForwardingTests(Host host) => this.host = host;

        /// <summary>
        /// Each forwarding is in a different state: unconditional is disabled but keeps a number,
        /// no-reply is enabled to 222 after 20 s, and busy goes to voicemail. The proxy is read
        /// before the document is set, because reading it resets the responder. The tests assert
        /// straight after InitializeForwardingConfiguration, with no waiting.
        /// </summary>
        private ForwardingViewModel Loaded(Managers managers)
        {
            var proxy = host.Proxy;
            host.Server.Documents["forwardingconfiguration"] = RestResponder.Json(new ForwardingConfiguration
            {
                Unconditional = new Forwarding { State = ForwardingState.Disabled, Number = "0301111" },
                NoReply = new Forwarding { State = ForwardingState.Enabled, Number = "222", Timeout = 20 },
                Busy = new Forwarding { State = ForwardingState.ToVoiceMail, Number = "voicemail" }
            });
            var forwarding = new ForwardingViewModel(managers, proxy, managers);
            forwarding.InitializeForwardingConfiguration();
            return forwarding;
        }

        /// <summary>
        /// The document is parsed again on every read, so it always reflects the latest PUT.
        /// </summary>
        private ForwardingConfiguration Stored => JsonConvert.DeserializeObject<ForwardingConfiguration>(host.Server.Documents["forwardingconfiguration"]);

        /// <summary>
        /// Counts every PUT of user 5's forwarding configuration, including any from earlier calls
        /// in the same test.
        /// </summary>
        private int Puts => host.Server.Requests.Count(r => r.StartsWith("PUT user/5/forwardingconfiguration"));

        [Fact]
        public void Initialize_ShowsTheServersForwardings()
        {
            var forwarding = Loaded(new Managers());

            // Forwarding busy calls to voicemail counts as enabled. The voicemail choice is hidden
            // because it is already chosen, and the target is shown as "Voicemail" although
            // "voicemail" is stored.
            Assert.True(forwarding.IsForwardingBusyEnabled && !forwarding.IsForwardToVoiceMailBusyVisible);
            Assert.Equal("Voicemail", forwarding.ForwardToIfBusy);
            // No-reply forwarding goes to a number, so the voicemail choice is offered.
            Assert.True(forwarding.IsForwardingNoReplyEnabled && forwarding.IsForwardToVoiceMailNoReplyVisible);
            Assert.Equal("222", forwarding.ForwardToIfNoReply);
            Assert.Equal(20, forwarding.DelayIfNoReply);
            // A disabled forwarding still shows its stored number.
            Assert.False(forwarding.IsForwardingUnconditionalEnabled);
            Assert.True(forwarding.IsForwardToVoiceMailUnconditionalVisible);
            Assert.Equal("0301111", forwarding.ForwardToIfUnconditional);
        }

        [Fact]
        public void ForwardBusyToNumber_TakesTheDialogsNumberAndSavesIt()
        {
            var managers = new Managers();
            var forwarding = Loaded(managers);
            ForwardToNumberViewModel dialog = null;
            // Stands in for the user: it types a number into the dialog and presses OK only if the
            // dialog accepts the number.
            managers.OnShow = vm =>
            {
                dialog = (ForwardToNumberViewModel)vm;
                dialog.Number = "+41 44 123";
                if (dialog.OnOkCommand.CanExecute(null)) dialog.OnOkCommand.Execute(null);
            };

            // The context menu's screen position places the dialog. Pixels are scaled by
            // Host.Factor, for example top = 150 × Factor.
            forwarding.OnForwardToNumberBusyCommand.Execute(new ContextMenu { ScreenPosition = new Point(300, 150) });

            // The dialog is shown and then closed by its own OK, once each.
            Assert.Equal(new[] { "Show ForwardToNumberViewModel True", "Close ForwardToNumberViewModel" }, managers.Log);
            Assert.Equal(150 * host.Factor, dialog.Top, 3);
            Assert.Equal(300 * host.Factor, dialog.Left, 3);
            // The new number replaces the voicemail target and enables forwarding. The voicemail
            // choice then becomes visible again.
            Assert.Equal(ForwardingState.Enabled, Stored.Busy.State);
            Assert.Equal("+41 44 123", Stored.Busy.Number);
            Assert.Equal("+41 44 123", forwarding.ForwardToIfBusy);
            Assert.True(forwarding.IsForwardToVoiceMailBusyVisible);
        }

        [Fact]
        public void NumberDialog_CancelledOrWithoutMenu_ChangesNothing()
        {
            var managers = new Managers();
            var forwarding = Loaded(managers);
            // The user cancels every dialog that opens.
            managers.OnShow = vm => ((ForwardToNumberViewModel)vm).OnCloseCommand.Execute(null);

            // With a menu the dialog opens and is cancelled. With a null parameter no dialog opens
            // at all, which is why the log holds a single Show.
            forwarding.OnForwardToNumberUnconditionalCommand.Execute(new ContextMenu());
            forwarding.OnForwardToNumberUnconditionalCommand.Execute(null);

            Assert.Equal(new[] { "Show ForwardToNumberViewModel True" }, managers.Log);
            Assert.Equal(0, Puts);
            Assert.Equal(ForwardingState.Disabled, Stored.Unconditional.State);
        }

        [Fact]
        public void Toggle_SwitchesBetweenOffAndTheStoredTarget()
        {
            var forwarding = Loaded(new Managers());

            // Unconditional goes from Disabled to Enabled with its stored number. Busy goes from
            // ToVoiceMail to Disabled and back, so the earlier target survives being switched off.
            // Each toggle sends one PUT, three in all.
            forwarding.OnToggleForwardUnconditionalCommand.Execute(null);
            Assert.Equal(ForwardingState.Enabled, Stored.Unconditional.State);
            Assert.True(forwarding.IsForwardingUnconditionalEnabled);

            forwarding.OnToggleForwardBusyCommand.Execute(null);
            Assert.Equal(ForwardingState.Disabled, Stored.Busy.State);
            forwarding.OnToggleForwardBusyCommand.Execute(null);
            Assert.Equal(ForwardingState.ToVoiceMail, Stored.Busy.State);
            Assert.Equal(3, Puts);
        }

        [Fact]
        public void ForwardNoReplyToVoicemail_KeepsTheNumberForTheDialog()
        {
            var managers = new Managers();
            var forwarding = Loaded(managers);
            string offered = null;
            managers.OnShow = vm => offered = ((ForwardToNumberViewModel)vm).Number;

            // Switching no-reply to voicemail stores "voicemail" as its number. The number dialog
            // opened next still offers 222, so the view model keeps the earlier number itself.
            forwarding.OnForwardToVoiceMailNoReplyCommand.Execute(null);
            forwarding.OnForwardToNumberNoReplyCommand.Execute(new ContextMenu());

            Assert.Equal(ForwardingState.ToVoiceMail, Stored.NoReply.State);
            Assert.Equal("voicemail", Stored.NoReply.Number);
            Assert.Equal("Voicemail", forwarding.ForwardToIfNoReply);
            Assert.Equal("222", offered);
        }

        /// <summary>
        /// A delay of 45 is accepted and saved. A delay of 181 is outside the dialog's range, so
        /// the dialog is closed instead and the timeout stays at 20.
        /// </summary>
        [Theory]
        [InlineData("45", 45)]
        [InlineData("181", 20)]
        public void Delay_IsStoredOnlyWhenTheDialogAcceptsIt(string entered, int stored)
        {
            var managers = new Managers();
            var forwarding = Loaded(managers);
            managers.OnShow = vm =>
            {
                var dialog = (ForwardDelayViewModel)vm;
                // The dialog opens with the current timeout as text.
                Assert.Equal("20", dialog.Delay);
                dialog.Delay = entered;
                if (dialog.OnOkCommand.CanExecute(null)) dialog.OnOkCommand.Execute(null);
                else dialog.OnCloseCommand.Execute(null);
            };

            forwarding.OnDelayCommand.Execute(null);

            Assert.Equal(stored, Stored.NoReply.Timeout);
            Assert.Equal(stored, forwarding.DelayIfNoReply);
        }

        /// <summary>The first read fails (the server has no configuration): the handlers change nothing and show no dialog.</summary>
        [Fact]
        public void Handlers_WithoutAConfiguration_DoNothing()
        {
            var managers = new Managers();
            var proxy = host.Proxy;
            // Without the document the initial read fails. The view model is then left with no
            // configuration.
            host.Server.Documents.Remove("forwardingconfiguration");
            var forwarding = new ForwardingViewModel(managers, proxy, managers);
            forwarding.InitializeForwardingConfiguration();

            forwarding.OnDelayCommand.Execute(null);
            forwarding.OnForwardToNumberBusyCommand.Execute(new ContextMenu());
            forwarding.OnForwardToVoiceMailNoReplyCommand.Execute(null);

            // No dialog was shown, and no handler wrote a configuration back.
            Assert.Empty(managers.Log);
            Assert.False(host.Server.Documents.ContainsKey("forwardingconfiguration"));
        }
    }

    /// <summary>
    /// In the Host collection too, so it never runs alongside the tests that use the display.
    /// </summary>
    [Collection("Host")]
    public class DialogTests
    {
        /// <summary>
        /// Digits with a leading plus or dot, with spaces, and up to 30 characters are accepted. A
        /// hyphen, an empty text or a 31st character makes OK unavailable.
        /// </summary>
        [Theory]
        [InlineData("+41 44 123 45 67", true)]
        [InlineData(" 200", true)]
        [InlineData(".0301234", true)]
        [InlineData("123456789012345678901234567890", true)]
        [InlineData("1234567890123456789012345678901", false)]
        [InlineData("12-34", false)]
        [InlineData("", false)]
        public void ForwardToNumber_AcceptsNumbersUpTo30Characters(string number, bool valid)
        {
            var managers = new Managers();
            var dialog = new ForwardToNumberViewModel(managers, managers, number);

            Assert.Equal(valid, dialog.OnOkCommand.CanExecute(null));
        }

        /// <summary>
        /// Accepts 5 to 180 inclusive, with leading or trailing spaces. Inner spaces, non-digits
        /// and a value too big for an int make OK unavailable.
        /// </summary>
        [Theory]
        [InlineData("5", true)]
        [InlineData(" 180", true)]
        [InlineData("4", false)]
        [InlineData("181", false)]
        [InlineData("1 5", false)]
        [InlineData("99999999999", false)]
        [InlineData("x", false)]
        public void ForwardDelay_Accepts5To180Seconds(string delay, bool valid)
        {
            var managers = new Managers();
            var dialog = new ForwardDelayViewModel(managers, managers, delay);

            Assert.Equal(valid, dialog.OnOkCommand.CanExecute(null));
        }

        [Fact]
        public void TransferToNumber_ForwardsTheCallAndClosesThePopup()
        {
            var managers = new Managers();
            // The transfer view model starts hidden, and it cannot transfer while no number is
            // entered.
            var transfer = new TransferToNumberViewModel(managers, managers) { IsTransferToNumberOpen = true };
            Assert.Equal(Visibility.Hidden, transfer.Visibility);
            Assert.False(transfer.OnTransferCommand.CanExecute(null));

            transfer.Number = "+49 30 1234";
            Assert.True(transfer.OnTransferCommand.CanExecute(null));
            transfer.OnTransferCommand.Execute(null);

            // The transfer goes through the call manager with the entered number, and then the
            // popup closes.
            Assert.Equal(new[] { "ForwardToNumber +49 30 1234" }, managers.Log);
            Assert.False(transfer.IsTransferToNumberOpen);
        }

        [Fact]
        public void Certificate_OkKeepsTheChoice_CloseAnswersNo()
        {
            var managers = new Managers();
            // The default choice is Always.
            var certificate = new CertificateViewModel(null, managers);
            Assert.Equal(CertificateChoiceResult.Always, certificate.Selection);

            certificate.Selection = CertificateChoiceResult.OneTime;
            // OK closes the dialog and leaves the chosen OneTime in place.
            certificate.OkButtonClickedCommand.Execute(null);
            Assert.Equal(new[] { "Close CertificateViewModel" }, managers.Log);
            Assert.Equal(CertificateChoiceResult.OneTime, certificate.Selection);

            certificate.CloseCommand.Execute(null);
            // Closing without OK sets the answer to No.
            Assert.Equal(CertificateChoiceResult.No, certificate.Selection);
        }
    }
}
