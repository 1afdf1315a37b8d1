using Xunit;
namespace DtmUi.Tests { public class Smoke { [Fact] public void Runs() { Assert.True(true); } } }
