using Xunit;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class SmokeTests
{
    [Fact]
    public void opens()
    {
        Program.run("scene Mypage");
        Assert.Contains("100/100", Program.screen());
    }
}
