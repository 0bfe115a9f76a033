using Xunit;

// The player loop and PlayerPrefs are one process-wide host: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
	public class StartTests
	{
		[Fact]
		public void NickCheckTakesLettersDigitsAndSingleSpacesOnly()
		{
			Assert.True(RegexConstantsAndFunction.NameIsCorrect("Car Maker_1"));
			Assert.False(RegexConstantsAndFunction.NameIsCorrect("ab"));
			Assert.False(RegexConstantsAndFunction.NameIsCorrect("two  spaces"));
			Assert.False(RegexConstantsAndFunction.NameIsCorrect("_leading"));
			Assert.False(RegexConstantsAndFunction.NameIsCorrect("bad!char"));
		}
	}
}
