using Xunit;

namespace Game.Tests
{
    /// <summary>The nickname filter's rules, with the words of WordFilterInfo (the masking itself: ShopTests, through the login).</summary>
    public class NicknameFilterTests
    {
        [Fact]
        public void Letters_too_far_apart_are_no_word_and_a_check_only_masks_nothing()
        {
            Assert.False(WordFilter.filter("笨的好蛋", out string apart));
            Assert.Equal("笨的好蛋", apart);
            Assert.True(WordFilter.filter("垃圾桶", out string unmasked, check_only: true));
            Assert.Equal("垃圾桶", unmasked);
        }
    }
}
