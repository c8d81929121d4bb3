using TalsaTix.Tool.Abstractions.DomainModels;
using Xunit;

namespace TalsaTix.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void AbstractionsLoad()
        {
            Assert.False(new MessageInfo().IsValid);
        }
    }
}
