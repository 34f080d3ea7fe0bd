/*
 * Shows the questions of one year, named by the "Year" extra, one at a time in a WebView, with a
 * spinner that narrows them to a subject. OnCreate fills the spinner with "ALL" plus each distinct
 * subject that has questions that year, then wires the spinner and the prev and next buttons. A
 * spinner selection calls RenderWebView, which loads the matching questions into qlist and resets
 * currentindex and the buttons. Paging steps currentindex and calls loadquestions, which decrypts
 * the question text and renders it with MathJax and an answer toggle.
 */
namespace GateComputerScience
{
    using System;
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System.Data;
    using Android.Views;
    using Android.Webkit;
    using System.Collections.Generic;
    using Android.Content;

    [Activity(Label = "PrepareYearWiseActivity")]
    public class PrepareYearWiseActivity : Activity
    {
        TextView title;
        Spinner spinsubject;
        WebView displayquestionswebview;
        ArrayAdapter<String> adapter;
        DatabaseInteraction obj;
        EncryptionAlgorithm aesobj;
        int qcount;
        int currentindex;
        Button prev, next;
        List<QuestionClass> qlist;
        /// <summary>
        /// Shared page head. It sets MathJax to read TeX between $...$ or \(...\) inline and
        /// $$...$$ or \[...\] as display math. It also defines showhide, which flips an element's
        /// display between block and none.
        /// </summary>
        string header = "<html><head><script type=\"text/x-mathjax-config\"> MathJax.Hub.Config({extensions: [\"tex2jax.js\"], jax: [\"input/TeX\", \"output/HTML-CSS\"],tex2jax: { inlineMath:[['$','$'], [\"\\\\(\",\"\\\\)\"]],      displayMath: [ ['$$','$$'], [\"\\\\[\",\"\\\\]\"]],processEscapes: true},\"HTML-CSS\": { availableFonts: [\"TeX\"] }});</script><script type=\"text/x-mathjax-config\">\nMathJax.Hub.Config({messageStyle: \"none\",  tex2jax: {preview: \"none\"}});</script><script type=\"text/javascript\" src=\"MathJax/MathJax.js\"></script><script type=\"text/javascript\"> function showhide(id) {    var e = document.getElementById(id);    e.style.display = (e.style.display == 'block') ? 'none' : 'block'; }</script></head><body>";
        string footer = "</body></html>";

        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.prepareLayout);
            ActionBar.Hide();
            title = FindViewById<TextView>(Resource.Id.insname);
            spinsubject = FindViewById<Spinner>(Resource.Id.spinner);
            displayquestionswebview = FindViewById<WebView>(Resource.Id.webview);
            displayquestionswebview.Settings.JavaScriptEnabled = true;
            //get the intent from parent activity
            string year = Intent.GetStringExtra("Year") ?? "Data not available";
            obj = new DatabaseInteraction();
            // Without a "Year" extra the placeholder text is shown here and also used as the year
            // value in the queries.
            title.Text = year;
            adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            aesobj = new EncryptionAlgorithm();
            //querying the database to get the distinct subjects
            string query = "select distinct sub_name from subject s,questions q where q.sub_id=s.sub_id and q.qp_year='" + year.Replace("'", "''") + "'";

            //when the spinner is empty "ALL" will be displayed by default
            adapter.Add("ALL");
            // The result holds one row per subject that has at least one question in this year.
            DataSet ds = obj.GetData(query);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                adapter.Add(row[0].ToString());
            }

            //adapter contains the spinner values
            spinsubject.Adapter = adapter;
            //once a spin value is selected, it invokes the RenderWebview function to get the required questions from the database
            spinsubject.ItemSelected += (sender, e) =>
            {
                // The year stays fixed for this screen; only the subject comes from the spinner.
                RenderWebView(year, adapter.GetItem(e.Position).ToString());
            };

            qlist = new List<QuestionClass>();

            prev = FindViewById<Button>(Resource.Id.prevbutton);
            next = FindViewById<Button>(Resource.Id.nextbutton);
            // Trace with qcount 2: at index 1 next is disabled. Pressing prev re-enables next and
            // moves to 0, which disables prev.
            prev.Click += delegate
            {
                if (currentindex == qcount - 1)
                {
                    next.Enabled = true;
                }
                currentindex--;
                if (currentindex == 0)
                {
                    prev.Enabled = false;
                }
                loadquestions(currentindex);
            };
            // Leaving index 0 re-enables prev, and reaching qcount - 1 disables next, so the
            // enabled buttons keep currentindex within the list.
            next.Click += delegate
            {
                if (currentindex == 0)
                {
                    prev.Enabled = true;
                }
                currentindex++;
                if (currentindex == qcount - 1)
                {
                    next.Enabled = false;
                }
                loadquestions(currentindex);
            };
        }
        /// <summary>
        /// Both buttons are enabled first and narrowed after the rebuild, so the button state
        /// follows the new result, not the previous one.
        /// </summary>
        private void RenderWebView(String year, String subject)
        {
            prev.Enabled = true;
            next.Enabled = true;
            string query = "";
            qlist = new List<QuestionClass>();
            if (subject == "ALL")
            {
                // With "ALL" the subject table is not joined, so every question of the year is
                // listed, including any whose subject id has no subject row.
                query = "select qp_year,q_no,q_desc,q_answer,q_marks from questions q where qp_year='" + year.Replace("'", "''") + "'";
            }
            else
            {
                query = "select qp_year,q_no,q_desc,q_answer,q_marks from questions q,subject s where q.sub_id=s.sub_id and q.qp_year='" + year.Replace("'", "''") + "' and s.sub_name='" + subject.Replace("'", "''") + "'";
            }
            DataSet ds = obj.GetData(query);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Columns are read in select order: year, number, description, answer, marks.
                qlist.Add(new QuestionClass
                {
                    year = row[0].ToString(),
                    qno = row[1].ToString(),
                    qdesc = row[2].ToString(),
                    qanswer = row[3].ToString(),
                    marks = row[4].ToString()
                });
            }
            qcount = qlist.Count;
            currentindex = 0;
            // For example, zero or one results leave both buttons disabled.
            prev.Enabled = false;
            if (qcount <= 1)
            {
                next.Enabled = false;
            }
            // An empty result loads an empty page.
            loadquestions(currentindex);
        }
        private void loadquestions(int position)
        {
            string data = "";

            if (qlist.Count > 0)
            {
                // The question is numbered from 1 and its text is decrypted with the key string
                // resource. The answer div uses the index as its id so the link's showhide call
                // targets it.
                data = (position + 1).ToString() + "." + aesobj.DecryptText(qlist[position].qdesc, this.GetString(Resource.String.secretkey)) + "<p align=\"right\">[" + qlist[position].year + "][" + qlist[position].marks + "M]</p><br><a href=\"javascript:showhide('" + position.ToString() + "')\">View/Hide Answer</a><div id=\"" + position.ToString() + "\" style=\"display:none;\"><b>Answer : " + qlist[position].qanswer + "</b></div><br><br>";
            }
            //webview will also handle the rendering of the latex format given by mathjax library
            displayquestionswebview.LoadDataWithBaseURL("file:///android_asset/", header + data + footer, "", "UTF-8", "");
        }
    }
}
