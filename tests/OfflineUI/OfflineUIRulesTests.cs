/*
 * Checks rules that run on bare view models and views, with no frame or DTM: how a scaled value is
 * written, the range of a bit field, how an identity loads and is written back, and how a header
 * line without pictures is shown.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.views;
using PTKGenericOfflineUI.views.Configuration;
using PTKGenericOfflineUI.Views.Configuration;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace DtmUi.Tests.OfflineUI
{
    /// <summary>003's rules that need no frame: sent values, bit ranges, identity and header views.</summary>
    public class OfflineUIRulesTests
    {
        /// <summary>
        /// de-DE writes decimals with a comma. With UnitScaling 10, the entered 25 is divided to
        /// 2.5 and must still appear with a dot. The thread culture is restored in finally so later
        /// tests on the thread keep their own.
        /// </summary>
        [Fact]
        public void AScaledValueIsSentWithADotInACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var control = new ConfigurationControlViewModel();
                var entry = new ConfigurationGridEntryViewModel(ParameterEntryType.Parameter) { Tag = "Gain_ID", IECDataType = "REAL", MinimumValue = "0", MaximumValue = "100", UnitScaling = "10" };
                control.AssignChildModels(new[] { entry });
                entry.ApplyValueFromString("25");

                Assert.Contains("Val=\"2.5\"", control.Value);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// 32 bits give 2^32 - 1 = 4294967295.
        /// </summary>
        [Fact]
        public void ABitFieldOf32BitsReachesTheUnsigned32BitMaximum()
        {
            Assert.Equal("4294967295", MinMaxHelper.GetRangeForBits(32).Maximum);
        }

        /// <summary>
        /// The identity is built from name=value pairs split at '='. Setting slotNum to 7
        /// recomposes the device name from rack 4, slot 7 and Pump as C004_07_Pump, and writes the
        /// slot back into IdentityValue as a re-serialised Par element.
        /// </summary>
        [Fact]
        public void AnIdentityGivenAsAConfigurationLoadsEveryParameterAndSendsTheNextEdit()
        {
            var view = new PTKGenericOfflineUI.PTKIdentificationView();
            var identity = new IdentityControlViewModel
            {
                IdentityValue = "<Configuration Type='Complete'>" + string.Concat(new[] { "Rack_Iden_ID=CRA", "Rack_Num_ID=4", "Slot_Num_ID=6", "Device_Name_ID=Pump" }
                    .Select(p => string.Format("<Par Id='{0}' Val='{1}' Modified='0' Access='readwrite'/>", p.Split('=')[0], p.Split('=')[1]))) + "</Configuration>"
            };

            view.AttachViewModelElement(identity);
            ((NumericUpDown)view.Controls.Find("slotNum", true).Single()).Value = 7;

            Assert.Equal(4, ((NumericUpDown)view.Controls.Find("rackNum", true).Single()).Value);
            Assert.Equal("C004_07_Pump", view.Controls.Find("deviceNameValLbl", true).Single().Text);
            Assert.Contains("<Par Id=\"Slot_Num_ID\" Val=\"7\" />", identity.IdentityValue);
        }

        /// <summary>
        /// The search covers the header's controls and their direct children, two levels deep.
        /// </summary>
        [Fact]
        public void AHeaderLineWithoutPicturesIsShownAsText()
        {
            var header = new PTKGenericOfflineUI.common.SIdentificationArea();

            header.AttachViewModelElement(new IdentificationAreaViewModel { DtmSpecificLine = "Offline" });

            Assert.Contains("Offline", header.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).Select(c => c.Text));
        }
    }
}
