using Xunit;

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
