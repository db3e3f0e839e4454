/*
 * Unit checks for the value, log, reset-service and configuration-section types: each test builds
 * an object directly, drives its formatting, equality, validation or serialization, and asserts
 * the visible result. The validation tests all call InitializeValidation first, then run rules
 * through ValidationManager and read each property's error by name, where null means the rule
 * held. No service or process is started, so these tests need none of the fixtures the other test
 * classes share.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using Rennetix.Services;
using Xunit;

namespace Rennetix.Tests.Services
{
    public class ServiceValueTests
    {
        [Fact]
        public void PowerValueIsInvariantWhileFormattedTextFollowsTheProvider()
        {
            var power = new CP(1500.5);
            Assert.Equal("1500.5", power.Value);
            // Value stays "1500.5" whatever the culture, while the French provider turns the F1
            // text into "1500,5".
            Assert.Equal("1500,5", power.ToFormattedString("F1", new CultureInfo("fr-FR")));
            // 1500.5 divided by 1000 gives 1.5005, compared to six decimal places.
            Assert.Equal(1.5005, power.kWatts, 6);
        }

        [Fact]
        public void LogsOfDifferentLengthsAreNotEqual()
        {
            var first = new CP(1);
            var shortLog = new CEN50160Log { LogValue = new CValue[] { first } };
            var longLog = new CEN50160Log { LogValue = new CValue[] { first, new CP(2) } };
            // Checked both ways, so the one-element log is once the receiver and once the
            // argument.
            Assert.False(shortLog.Equals(longLog));
            Assert.False(longLog.Equals(shortLog));
        }

        [Fact]
        public void EmptyChannelNumberListsAreEqual()
        {
            var first = new CChannelNumberList { ChannelNumberList = new List<int>() };
            Assert.True(first.Equals(new CChannelNumberList { ChannelNumberList = new List<int>() }));
        }

        [Fact]
        public void ArrayValueTextKeepsItsElementsApart()
        {
            // Elements are joined by a single space, so 1 and 23 read as "1 23" and never as
            // "123".
            Assert.Equal("1 23", new CIntArray { TypedValue = new[] { 1, 23 } }.Value);
            Assert.Equal("-1 2", new CShortArray { TypedValue = new short[] { -1, 2 } }.Value);
            Assert.Equal("10 5", new CLongArray { TypedValue = new long[] { 10, 5 } }.Value);
        }

        [Fact]
        public void AlarmLogDataKeepTheDelaysAsRead()
        {
            var rcm = new CRCMAlarmSpecificData(4, 6);
            var rotation = new CSystemNetRotationAlarmSpecificData(SystemAlarmType.NetRotationAlarm, 4, 6);
            // The delays go in as integers 4 and 6 and come back as the doubles 4.0 and 6.0 for
            // both alarm types.
            Assert.Equal(new[] { 4.0, 6.0, 4.0, 6.0 }, new[] { rcm.StartupDelay, rcm.DropoutDelay, rotation.StartupDelay, rotation.DropoutDelay });
        }

        [Fact]
        public void ResetServicesValueNamesTheOfferedResets()
        {
            var energy = new CResetService();
            energy.ResetParameters.Add("IEaPInst");
            var peaks = new CResetService();
            peaks.ResetParameters.Add("II1AvgMaxInst");
            peaks.ResetParameters.Add("II2AvgMaxInst");
            var services = new CResetServices(new List<IResetService> { energy, peaks }, new List<IResetService>());
            // Parameters inside one service are joined with "+", services with ", "; the empty
            // second list adds nothing to the text.
            Assert.Equal("IEaPInst, II1AvgMaxInst+II2AvgMaxInst", services.Value);
        }

        [Fact]
        public void SmtpSectionRequiresAValidSenderAndLetsOptionalRecipientsStayEmpty()
        {
            var section = new CSectionContentSMTPClientG50
            {
                SourceEmailAddress = "not-an-address",
                DestinationEmailAddress1 = "ops@example.org",
                DestinationEmailAddress2 = ""
            };
            section.InitializeValidation();
            // Each property is validated by name before its error is read.
            foreach (var name in new[] { "SourceEmailAddress", "DestinationEmailAddress1", "DestinationEmailAddress2" })
                section.ValidationManager.ValidateRules(name);
            Assert.NotNull(section.ValidationManager.GetError("SourceEmailAddress"));
            Assert.Null(section.ValidationManager.GetError("DestinationEmailAddress1"));
            // An empty optional recipient passes, while a malformed sender fails.
            Assert.Null(section.ValidationManager.GetError("DestinationEmailAddress2"));
        }

        [Fact]
        public void VoltageThresholdRuleKeepsTheOverVoltageLimitWithinItsRange()
        {
            // 131 breaks the over-voltage rule, while 98 satisfies the under-voltage one.
            var threshold = new CfgVoltageThreshold { OverVoltageThreshold = 131, UnderVoltageThreshold = 98 };
            threshold.InitializeValidation();
            threshold.ValidationManager.ValidateAllRules();
            Assert.NotNull(threshold.ValidationManager.GetError("OverVoltageThreshold"));
            Assert.Null(threshold.ValidationManager.GetError("UnderVoltageThreshold"));
        }

        [Fact]
        public void TariffNameRuleHoldsWhenValidationStartsFromTheBaseType()
        {
            // Typed as the base class so the Name rule must still be found on the derived
            // instance.
            CCfgSectionContentChildBase tariff = new CCfgTariff { Name = "" };
            tariff.InitializeValidation();
            tariff.ValidationManager.ValidateAllRules();
            Assert.NotNull(tariff.ValidationManager.GetError("Name"));
        }

        [Fact]
        public void EciInputWithoutANameFailsItsNameRule()
        {
            var input = new CSectionContentInputECI();
            input.InitializeValidation();
            input.ValidationManager.ValidateAllRules();
            Assert.NotNull(input.ValidationManager.GetError("Name"));
        }

        [Fact]
        public void A17InputAlarmTimeStopsAtTheShownLimit()
        {
            // 150 is past the limit the rule accepts, so an error is expected.
            var input = new CfgInputA17IN { AlarmSpecifiedTime = 150 };
            input.InitializeValidation();
            input.ValidationManager.ValidateAllRules();
            Assert.NotNull(input.ValidationManager.GetError("AlarmSpecifiedTime"));
        }

        [Fact]
        public void AReadProtocolValueKeepsItsUnitThroughTheDataContractSerializer()
        {
            // The known types let the serializer write and read the derived CReadProtocol and its
            // CInt through the CValue base type.
            var serializer = new DataContractSerializer(typeof(CValue), new[] { typeof(CReadProtocol), typeof(CInt) });
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new CReadProtocol { Unit = "kW", CObjectValue = new CInt { TypedValue = 5 } });
            // Rewound so ReadObject starts at the written data rather than at its end.
            stream.Position = 0;
            // The unit written as Unit is read back through DefaultUnit.
            Assert.Equal("kW", ((CReadProtocol)serializer.ReadObject(stream)).DefaultUnit);
        }
    }
}
