using Xunit;

public class TemplateTests
{
    [Fact]
    public void SoundTemplateAnswersByKey()
    {
        Assert.Equal("bgm_001", SoundTemplate.Tem("BGM:001").Name);
        Assert.Contains(SoundTemplate.Lis("BGM"), t => t.key == "BGM:003");
        Assert.True(SoundTemplate.Dic().ContainsKey("BGM:002"));
    }
}
