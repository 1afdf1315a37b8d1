/*
 * Checks that the two mapper and XML-entity copies behind the Selme and Ptk aliases read layout
 * values the same way. A numeric range validator is built through each copy's protected
 * CreateValidator and tested under a German culture. A small XML document is read into
 * OptionalValues with each copy's OptionalAttribute<int>.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Xunit;
using Ptk = PTKGenericOfflineUI.DtmIntegration;
using Selme = SelmeRio.DtmIntegration;

namespace DtmUi.Tests
{
    /// <summary>How 002 and 003 (each with its own copy of the mappers and XML entities) read layout values.</summary>
    public class LayoutValueTests
    {
        /// <summary>
        /// Subclassed only to reach the protected CreateValidator; the base requires
        /// CreateViewModel, which is not used here.
        /// </summary>
        private sealed class SelmeValidatorMapper : Selme.Mapping.ViewModelControlMapper<Selme.XmlEntities.FdtTextControlInfo, Selme.XmlEntities.ControlDataInfo, TextControlViewModel>
        {
            public override TextControlViewModel CreateViewModel(Selme.XmlEntities.FdtTextControlInfo layoutInfo) { return null; }

            public IValidator Create(string min, string max) { return CreateValidator(new Selme.XmlEntities.ValidatorInfo { Type = "numericRange_double", Min = min, Max = max }); }
        }

        private sealed class PtkValidatorMapper : Ptk.Mapping.ViewModelControlMapper<Ptk.XmlEntities.FdtTextControlInfo, Ptk.XmlEntities.ControlDataInfo, TextControlViewModel>
        {
            public override TextControlViewModel CreateViewModel(Ptk.XmlEntities.FdtTextControlInfo layoutInfo) { return null; }

            public IValidator Create(string min, string max) { return CreateValidator(new Ptk.XmlEntities.ValidatorInfo { Type = "numericRange_double", Min = min, Max = max }); }
        }

        /// <summary>
        /// Generic, so the same shape can be read with either copy's optional type; Name is a plain
        /// string and shows that reading carries on after the optional elements.
        /// </summary>
        [XmlRoot("OptionalValues")]
        public class OptionalValues<TOptional>
        {
            public TOptional Count { get; set; }

            public TOptional Limit { get; set; }

            public string Name { get; set; }
        }

        private static OptionalValues<TOptional> Read<TOptional>()
        {
            // Count holds 5, Limit is empty with nil="true", and Name follows. The nil attribute
            // has no namespace prefix, so it is not the XML Schema instance nil.
            return (OptionalValues<TOptional>)new XmlSerializer(typeof(OptionalValues<TOptional>)).Deserialize(new StringReader(
                "<OptionalValues><Count>5</Count><Limit nil=\"true\" /><Name>Pump</Name></OptionalValues>"));
        }

        [Fact]
        public void AFractionalValidatorRangeIsReadWithADotInACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses ',' as the decimal separator and '.' as the group separator, so a
            // culture-bound parse would read "0.5" as 5 and "2.5" as 25, which would reject 1.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                foreach (IValidator validator in new[] { new SelmeValidatorMapper().Create("0.5", "2.5"), new PtkValidatorMapper().Create("0.5", "2.5") })
                {
                    // 1.5 lies within 0.5..2.5, and 3 does not.
                    Assert.True(validator.IsValid("1.5"));
                    Assert.False(validator.IsValid("3"));
                }
            }
            finally
            {
                // The thread's culture is restored even when an assertion fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AnOptionalElementIsReadWholeWithOrWithoutAValue()
        {
            var selme = Read<Selme.XmlEntities.OptionalAttribute<int>>();
            var ptk = Read<Ptk.XmlEntities.OptionalAttribute<int>>();

            // Count reads 5 with a value, Limit reads as empty, and Name still reads "Pump".
            Assert.Equal(new object[] { true, 5, false, "Pump" }, new object[] { selme.Count.HasValue, selme.Count.Value, selme.Limit.HasValue, selme.Name });
            Assert.Equal(new object[] { true, 5, false, "Pump" }, new object[] { ptk.Count.HasValue, ptk.Count.Value, ptk.Limit.HasValue, ptk.Name });
        }
    }
}
