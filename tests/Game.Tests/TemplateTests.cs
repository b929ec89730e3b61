/*
 * Checks template lookups. SoundTemplate is looked up by full key, listed by prefix and read as a
 * dictionary. ScrollItemTemplate is looked up by key parts, with null for an unknown part, three
 * entries for one type list, and at least one entry with a coin price.
 */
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

    [Fact]
    public void ScrollItemTemplateAnswersByKeyPartsAndType()
    {
        ScrollItemTemplate item = ScrollItemTemplate.Tem("P005", "kiki", "01");
        Assert.Equal("p005_jewellery_kiki", item.Type);
        Assert.True(item.CanDrag);
        Assert.Null(ScrollItemTemplate.Tem("P005", "kiki", "99"));
        Assert.Equal(3, ScrollItemTemplate.Lis("P002", "kiki", "dress").Count);
        Assert.Contains(ScrollItemTemplate.Dic().Values, t => t.Type == "p002_fifi_Tshirt" && t.GoldCosted > 0);
    }
}
