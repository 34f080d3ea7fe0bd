/*
 * Checks navigation from the start screen and through the subject and paper lists that the
 * prepare, practice and statistics buttons share, comparing Top with the expected activity after
 * each step. The prepare and practice buttons open the same selection activities; only the screen
 * reached after a pick differs.
 */
using System.Collections.Generic;
using Xunit;

namespace GateComputerScience.Tests
{
    public class SelectTests : AppTest
    {
        [Fact]
        public void StartScreenOpensEachScreen()
        {
            var screens = new Dictionary<string, string>
            {
                ["btnPrepareSubject"] = "PrepareSelectSubjectActivity",
                ["btnPrepareYear"] = "PrepareSelectYearActivity",
                ["btnPracticeSubject"] = "PrepareSelectSubjectActivity",
                ["btnPracticeYear"] = "PrepareSelectYearActivity",
                ["btnStatisticsSubject"] = "StatisticsSelectSubjectActivity",
                ["btnStatisticsYear"] = "StatisticsSelectYearActivity",
                ["btnProgress"] = "ProgressActivity",
                ["btnMarked"] = "MarkedQuestionsActivity",
                ["btnSyllabus"] = "SyllabusActivity",
                ["btnAboutFullVersion"] = "AboutFullVersionActivity",
            };
            // Each pass ends with back to MainActivity, so every button is tapped from the start
            // screen.
            foreach (var screen in screens)
            {
                Run(screen.Key);
                Assert.Equal(screen.Value, Top);
                Run("back");
                Assert.Equal("MainActivity", Top);
            }
        }

        /// <summary>
        /// The three subject buttons lead to one list, and the row pick opens the activity passed
        /// as next.
        /// </summary>
        [Theory]
        [InlineData("btnPrepareSubject", "PrepareSubjectWiseActivity")]
        [InlineData("btnPracticeSubject", "QuestionsSubjectWiseActivity")]
        [InlineData("btnStatisticsSubject", "StatisticsSubjectWiseActivity")]
        public void SubjectListOpensTheTappedSubject(string button, string next)
        {
            string list = Run(button);
            Assert.Contains("TextView #title: Select Subject", list);
            // Rows are numbered from 0, so picking row 1 must open Operating Systems, which the
            // next screen shows after a colon.
            Assert.Contains("[0] DS | Data Structures | 5 questions\n    [1] OS | Operating Systems | 4 questions\n    [2] TOC | Theory of Computation | 3 questions\n", list);
            string screen = Run("subListView=1");
            Assert.Equal(next, Top);
            Assert.Contains(": Operating Systems\n", screen);
        }

        [Theory]
        [InlineData("btnPrepareYear", "PrepareYearWiseActivity")]
        [InlineData("btnPracticeYear", "QuestionsYearWiseActivity")]
        [InlineData("btnStatisticsYear", "StatisticsYearWiseActivity")]
        public void PaperListOpensTheTappedYear(string button, string next)
        {
            // Each paper row shows year, institute, question count and mark total; row 1 is 2016.
            Assert.Contains("[0] 2015 | IISc | 6 questions | 8 marks\n    [1] 2016 | IITB | 6 questions | 9 marks\n", Run(button));
            string screen = Run("subListView=1");
            Assert.Equal(next, Top);
            Assert.Contains(": 2016\n", screen);
        }
    }
}
