using Xunit;

namespace Game.Tests
{
    /// <summary>The nickname filter, with the words of WordFilterInfo.</summary>
    public class NicknameFilterTests
    {
        [Fact]
        public void A_listed_word_is_masked_with_the_letters_between()
        {
            Assert.True(WordFilter.filter("你是笨。蛋吗", out string result));
            Assert.Equal("你是***吗", result);
        }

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
