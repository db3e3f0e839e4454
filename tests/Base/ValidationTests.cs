using Ixvetia.Validation;
using Xunit;

namespace Rennetix.Tests.Base
{
    public class ValidationTests
    {
        public string Address { get; set; }

        [Theory]
        [InlineData("192.168.1.20", true)]
        [InlineData("256.1.1.1", false)]
        [InlineData("", false)]
        public void IPValidatorAcceptsOnlyDottedIPv4(string value, bool valid)
        {
            Assert.Equal(valid, new IPValidator().Validate(value));
        }

        [Fact]
        public void RuleSetOnAPropertyReportsItsMessageWhenTheValueFails()
        {
            var manager = new ValidationManager();
            Address = "10.0.0";
            manager.SetRuleFor(() => Address, new IPValidator(), "bad address");
            manager.ValidateAllRules();
            Assert.Equal("bad address", manager.GetError("Address"));
            Address = "10.0.0.1";
            manager.ValidateAllRules();
            Assert.Null(manager.GetError("Address"));
        }
    }
}
