/*
 * Each test drives the app through Run, which takes button ids, list picks written as
 * subListView=N and back steps, and returns the screen text that the asserts search; Top names the
 * activity left on top.
 */
using Android.Runtime;
using Xunit;

namespace GateComputerScience.Tests
{
    public class ScreenTests : AppTest
    {
        [Fact]
        public void StatisticsBySubjectChartsMarksPerYearOldestFirst()
        {
            string screen = Run("btnStatisticsSubject", "subListView=2");
            Assert.Contains("TextView #textView: Theory of Computation", screen);
            // The trailing newline pins the end of the bar list, so a third year after 2016 would
            // fail the match.
            Assert.Contains("BarChartView #BarChart: CornflowerBlue bars 2015=1, 2016=2\n", screen);
        }

        [Fact]
        public void StatisticsByYearChartsMarksPerSubjectMostFirst()
        {
            // Picking row 0 selects 2015, whose bars sum to 8, the mark total the paper list shows
            // for that year.
            Assert.Contains("BarChartView #BarChart: CornflowerBlue bars DS=4, OS=3, TOC=1\n", Run("btnStatisticsYear", "subListView=0"));
        }

        [Fact]
        public void ProgressCountsAnswersAndResets()
        {
            Run("btnPracticeYear", "subListView=0", "btnB", "btnNext", "btnC", "back", "back");
            string screen = Run("btnProgress");
            // Two of twelve is 16.7 percent, shown as 17, so the percentage is rounded to the
            // nearest whole number.
            Assert.Contains("Total No. of Questions: 12 Attempted Questions: 2 % completed: 17 No. of Questions Correctly Answered: 1 No. of Questions Answered incorrect: 1\n", screen);
            screen = Run("resetProgress");
            Assert.Equal("ProgressActivity", Top);
            Assert.Contains("Attempted Questions: 0 % completed: 0 No. of Questions Correctly Answered: 0 No. of Questions Answered incorrect: 0\n", screen);
        }

        [Fact]
        public void SyllabusAndAboutShowTheirText()
        {
            Assert.Contains("TextView: Section 6. Theory of Computation. Regular expressions and finite automata", Run("btnSyllabus"));
            Assert.Contains("TextView: The full version holds every paper and every question", Run("back", "btnAboutFullVersion"));
        }

        [Fact]
        public void ANewStartKeepsTheAnswersOfTheLast()
        {
            Run("btnPracticeYear", "subListView=0", "btnB");
            // Launching again without clearing anything must still count the single answer given
            // before.
            Device.Launch(typeof(MainActivity).Assembly);
            Assert.Contains("Attempted Questions: 1 ", Run("btnProgress"));
        }
    }
}
