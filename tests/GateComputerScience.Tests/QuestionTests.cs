using System;
using System.IO;
using Android.Content;
using Android.Runtime;
using Xunit;

namespace GateComputerScience.Tests
{
    public class QuestionTests : AppTest
    {
        [Fact]
        public void PrepareBySubjectStepsThroughItsQuestionsByTopic()
        {
            // Row 2 of the subject list is its third subject, Theory of Computation here. The
            // topic spinner starts on [ALL], which the device picks after layout.
            string screen = Run("btnPrepareSubject", "subListView=2");
            Assert.Contains("TextView #insname: Theory of Computation", screen);
            Assert.Contains("Spinner #spinner: [ALL] | Regular Languages | Context-Free Languages", screen);
            Assert.Contains("WebView #webview: 1. How many states has the smallest DFA", screen);
            Assert.Contains("[2015][1M] View/Hide Answer Answer : A", screen);
            // The first question has nothing before it, so Previous is disabled.
            Assert.Contains("Button #prevbutton (disabled)", screen);
            // Two Next taps reach question 3, the subject's last, where Next is disabled.
            screen = Run("nextbutton", "nextbutton");
            Assert.Contains("WebView #webview: 3. Which regular expression", screen);
            Assert.Contains("Button #nextbutton (disabled)", screen);
            // Picking item 2, Context-Free Languages, restarts the numbering at 1, and that
            // topic's one question leaves Next disabled.
            screen = Run("spinner=2");
            Assert.Contains("WebView #webview: 1. Which language is context-free but not regular?", screen);
            Assert.Contains("Button #nextbutton (disabled)", screen);
        }

        [Fact]
        public void PrepareByYearNarrowsBySubject()
        {
            // Row 1 of the year list is 2016.
            string screen = Run("btnPrepareYear", "subListView=1");
            Assert.Contains("TextView #insname: 2016", screen);
            Assert.Contains("Spinner #spinner: [ALL] | Data Structures | Operating Systems | Theory of Computation", screen);
            Assert.Contains("WebView #webview: 1. A hash table of 40 slots holds 30 keys.", screen);
            // Item 2 narrows the questions to Operating Systems, and its second question is its
            // last.
            screen = Run("spinner=2", "nextbutton");
            Assert.Contains("WebView #webview: 2. Virtual addresses have 32 bits", screen);
            Assert.Contains("[2016][1M] View/Hide Answer Answer : B", screen);
            Assert.Contains("Button #nextbutton (disabled)", screen);
        }

        // Opened without its extra, a question screen finds no questions: it shows none, and nothing on it
        // can be stepped to, answered or marked.
        [Theory]
        [InlineData(typeof(PrepareSubjectWiseActivity), "WebView #webview: \n", "Button #nextbutton (disabled)")]
        [InlineData(typeof(PrepareYearWiseActivity), "WebView #webview: \n", "Button #nextbutton (disabled)")]
        [InlineData(typeof(QuestionsSubjectWiseActivity), "Button #btnA (hidden)", "Button #btnMark (disabled)")]
        [InlineData(typeof(QuestionsYearWiseActivity), "Button #btnA (hidden)", "Button #btnPallet (disabled)")]
        public void AQuestionScreenWithNoQuestionsShowsNone(Type screen, string question, string button)
        {
            // The screen is started straight from the start screen with an intent that carries no
            // extras.
            Device.Top.StartActivity(new Intent(Device.Top, screen));
            string shown = Device.Screen();
            Assert.Contains(question, shown);
            Assert.Contains(button, shown);
        }

        [Fact]
        public void QuestionPagesFindMathJaxInTheAssets()
        {
            // Question pages load MathJax from the assets copied beside the build output, so each
            // listed file must be there.
            string mathJax = Path.Combine(AppContext.BaseDirectory, "Assets", "MathJax");
            foreach (string part in new[] { "MathJax.js", "extensions/tex2jax.js", "jax/input/TeX/config.js", "jax/output/HTML-CSS/jax.js", "jax/output/HTML-CSS/fonts/TeX/fontdata.js", "fonts/HTML-CSS/TeX/woff/MathJax_Main-Regular.woff" })
            {
                Assert.True(File.Exists(Path.Combine(mathJax, part)), part);
            }
        }

        [Fact]
        public void PracticeBySubjectGradesAnOptionAndMarks()
        {
            string screen = Run("btnPracticeSubject", "subListView=2");
            // Practice numbers this first question 5, not 1, and shows its year, topic and marks.
            Assert.Contains("TextView #txtqno: 5\n    TextView #txtyear: 2015\n    TextView #txttopic: Regular Languages\n    TextView #txtmarks: 1\n", screen);
            Assert.Contains("WebView #qwebview: How many states has the smallest DFA", screen);
            Assert.Contains("LinearLayout #optionLayout\n", screen);
            Assert.Contains("LinearLayout #numericLayout (hidden)", screen);
            // Option B is a wrong pick here, since the answer is A. Once the question is answered,
            // the options are hidden.
            screen = Run("btnB");
            Assert.Contains("TextView #txtqans: Ans: A\n    TextView #txtuserresponse: Your Response: B\n    TextView #txtstatus: You're Wrong\n", screen);
            Assert.Contains("LinearLayout #optionLayout (hidden)", screen);
            // Each press of btnMark flips its label between MARK and UNMARK.
            Assert.Contains("Button #btnMark: UNMARK", Run("btnMark"));
            Assert.Contains("Button #btnMark: MARK", Run("btnMark"));
        }

        [Fact]
        public void PracticeByYearGradesANumber()
        {
            // Five Next taps from question 1 of the first year reach question 6, which takes a
            // typed number.
            string screen = Run("btnPracticeYear", "subListView=0", "btnNext", "btnNext", "btnNext", "btnNext", "btnNext");
            Assert.Contains("TextView #txtqno: 6\n    TextView #txtsubname: Data Structures\n    TextView #txtmarks: 2\n", screen);
            Assert.Contains("LinearLayout #optionLayout (hidden)", screen);
            Assert.Contains("LinearLayout #numericLayout\n", screen);
            screen = Run("txtnumbericanswer:3", "btnSubmit");
            Assert.Contains("Your Response: 3\n    TextView #txtstatus: That's right\n", screen);
            Assert.Contains("Button #btnPallet: UNMARK", Run("btnPallet"));
        }

        [Fact]
        public void MarkedQuestionsShowsTheFlaggedOnesByYearAndSubject()
        {
            // Before anything is marked, both spinners on the marked screen are empty.
            Assert.Contains("Spinner #selectyear: \n    Spinner #selectsubject: \n", Run("btnMarked"));
            // Marks the first question of the first year and the third question of 2016, backing
            // out to the start screen between them and after.
            Run("back", "btnPracticeYear", "subListView=0", "btnPallet", "back", "subListView=1", "btnNext", "btnNext", "btnPallet", "back", "back");
            string screen = Run("btnMarked");
            Assert.Contains("Spinner #selectyear: [ALL] | 2015 | 2016\n    Spinner #selectsubject: [ALL] | Data Structures | Operating Systems\n", screen);
            Assert.Contains("WebView #webview: 1. A binary tree in which every internal node", screen);
            Assert.Contains("[2015][1M][Data Structures]", screen);
            // Item 2 of the year spinner is 2016, which leaves only its Operating Systems
            // question, so Next is disabled.
            screen = Run("selectyear=2");
            Assert.Contains("WebView #webview: 1. Under round-robin scheduling", screen);
            Assert.Contains("[2016][2M][Operating Systems]", screen);
            Assert.Contains("Button #nextbutton (disabled)", screen);
        }

        [Theory]
        [InlineData("0.75", "That's right")]
        [InlineData("0.8", "You're Wrong")]
        [InlineData("abc", "You're Wrong")]
        public void ARangeAnswerTakesANumberInsideIt(string answer, string status)
        {
            // 0.75 lies inside the answer's range and 0.8 does not. Text that is not a number is
            // graded wrong.
            Assert.Contains("#txtstatus: " + status, Run("btnPracticeYear", "subListView=1", "txtnumbericanswer:" + answer, "btnSubmit"));
        }

        [Fact]
        public void AnExactAnswerComparesAsText()
        {
            // 3.0 typed as the answer to the third question of the first subject is graded wrong.
            Assert.Contains("#txtstatus: You're Wrong", Run("btnPracticeSubject", "subListView=0", "btnNext", "btnNext", "txtnumbericanswer:3.0", "btnSubmit"));
        }

        [Fact]
        public void AnAnswerStaysAnsweredWhenTheScreenOpensAgain()
        {
            // Answers A, then backs out to the start screen. Opening the question again shows that
            // answer, which was kept in the database.
            Run("btnPracticeSubject", "subListView=2", "btnA", "back", "back");
            string screen = Run("btnPracticeSubject", "subListView=2");
            Assert.Contains("TextView #txtuserresponse: Your Response: A\n    TextView #txtstatus: That's right\n", screen);
            Assert.Contains("LinearLayout #optionLayout (hidden)", screen);
        }
    }
}
