/*
 * Shows marked questions (rows with q_rflag 'ON') one at a time in a WebView, filtered by a year
 * spinner and a subject spinner. OnCreate fills both spinners with "ALL" followed by the distinct
 * values found among marked questions, then wires the selection and paging handlers. Any spinner
 * selection calls RenderWebView, which builds the matching query, refills qlist and resets paging.
 * The prev and next buttons then move currentindex and call loadquestions, which decrypts the
 * chosen question and loads it as an HTML page with MathJax and an answer toggle. qlist, qcount
 * and currentindex are shared state that RenderWebView sets before paging is meaningful.
 */
using Android.App;
using System;
using Android.OS;
using Android.Widget;
using Android.Webkit;
using Android.Views;
using System.Collections.Generic;
using System.Data;

namespace GateComputerScience
{
    [Activity(Label = "MarkedQuestionsActivity")]
    public class MarkedQuestionsActivity : Activity
    {
        Spinner selectYear;
        Spinner selectSubject;
        WebView webview;
        ArrayAdapter<string> yearAdapter;
        ArrayAdapter<string> subjectAdapter;
        DatabaseInteraction obj;
        EncryptionAlgorithm aesobj;
        /// <summary>
        /// Holds qlist.Count as of the last RenderWebView; the paging handlers compare currentindex
        /// against qcount - 1 to decide when next is disabled.
        /// </summary>
        int qcount;
        int currentindex;
        Button prev, next;
        List<QuestionClass> qlist;

        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.markedQuestionLayout);
            ActionBar.Hide();
            selectYear = FindViewById<Spinner>(Resource.Id.selectyear);
            selectSubject = FindViewById<Spinner>(Resource.Id.selectsubject);
            webview = FindViewById<WebView>(Resource.Id.webview);
            yearAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            subjectAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            obj = new DatabaseInteraction();
            aesobj = new EncryptionAlgorithm();
            webview.Settings.JavaScriptEnabled = true;

            qlist = new List<QuestionClass>();

            prev = FindViewById<Button>(Resource.Id.prevbutton);
            next = FindViewById<Button>(Resource.Id.nextbutton);
            // "ALL" is added first so it sits at position 0 and is the default choice;
            // RenderWebView treats the literal "ALL" as no filter for that spinner.
            yearAdapter.Add("ALL");
            subjectAdapter.Add("ALL");

            // Only rows with q_rflag 'ON' are read, so the spinner offers only years that have at
            // least one marked question.
            DataSet ds = obj.GetData("select distinct qp_year from questions where q_rflag='ON'");
            DataRow row;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                row = ds.Tables[0].Rows[i];
                yearAdapter.Add(row[0].ToString());
            }
            ds = obj.GetData("select distinct sub_name from subject s,questions q where q_rflag='ON' and q.sub_id=s.sub_id");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                row = ds.Tables[0].Rows[i];
                subjectAdapter.Add(row[0].ToString());
            }

            // The adapter is attached only when the query added at least one value after "ALL".
            if (yearAdapter.Count > 1)
            {
                selectYear.Adapter = yearAdapter;
            }
            if (subjectAdapter.Count > 1)
            {
                selectSubject.Adapter = subjectAdapter;
            }
            selectYear.ItemSelected += (sender, e) =>
            {
                // The changed spinner's value is read from its adapter at e.Position, and the
                // other filter from the other spinner's current selection, so both filters match
                // what is on screen.
                RenderWebView(yearAdapter.GetItem(e.Position).ToString(), selectSubject.SelectedItem.ToString());
            };
            selectSubject.ItemSelected += (sender, e) =>
            {
                RenderWebView(selectYear.SelectedItem.ToString(), subjectAdapter.GetItem(e.Position).ToString());
            };

            // Trace with qcount 3: at index 2 next is disabled. Pressing prev re-enables next and
            // moves to 1, and prev stays enabled. A second press reaches 0 and disables prev.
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
            // Mirrors prev. Leaving index 0 re-enables prev, and reaching qcount - 1 disables
            // next, so the enabled buttons keep currentindex within 0..qcount-1.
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
        /// Both buttons are enabled first and narrowed once the list is rebuilt: prev is off at
        /// index 0, and next is off when there are zero or one questions.
        /// </summary>
        private void RenderWebView(string year, string subject)
        {
            prev.Enabled = true;
            next.Enabled = true;
            string query = "";
            qlist = new List<QuestionClass>();

            //check for which options have been selected from the spinners
            if (year == "ALL" && subject == "ALL")
            {
                query = "select qp_year,q_no,q_desc,q_marks,q_answer,sub_name from questions q,subject s where q_rflag='ON' and q.sub_id=s.sub_id";
            }
            else if (year == "ALL")
            {
                // Single quotes in the value are doubled so that a name containing an apostrophe
                // still ends the SQL string literal at the right place.
                query = "select qp_year,q_no,q_desc,q_marks,q_answer,sub_name from questions q,subject s where q_rflag='ON' and q.sub_id=s.sub_id and s.sub_name='" + subject.Replace("'", "''") + "'";

            }
            else if (subject == "ALL")
            {
                query = "select qp_year,q_no,q_desc,q_marks,q_answer,sub_name from questions q,subject s where q_rflag='ON' and q.sub_id=s.sub_id and q.qp_year='" + year.Replace("'", "''") + "'";
            }
            else
            {
                query = "select qp_year,q_no,q_desc,q_marks,q_answer,sub_name from questions q,subject s where q_rflag='ON' and q.sub_id=s.sub_id and s.sub_name='" + subject.Replace("'", "''") + "' and q.qp_year='" + year.Replace("'", "''") + "'";
            }
            DataSet ds = obj.GetData(query);
            // Columns are read in select order: year, number, description, marks, answer, subject
            // name. The other screens select answer before marks.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                qlist.Add(new QuestionClass
                {
                    year = row[0].ToString(),
                    qno = row[1].ToString(),
                    qdesc = row[2].ToString(),
                    marks = row[3].ToString(),
                    qanswer = row[4].ToString(),
                    subjectname = row[5].ToString()
                });
            }
            qcount = qlist.Count;
            currentindex = 0;
            // This runs even when the list is empty; loadquestions then renders only the header
            // and footer, which gives a blank page.
            loadquestions(currentindex);
            prev.Enabled = false;
            if (qcount <= 1)
            {
                next.Enabled = false;
            }
        }
        private void loadquestions(int position)
        {
            string data = "";
            if (qlist.Count > 0)
            {
                // The question text is stored encrypted and is decrypted with the key string
                // resource. position + 1 gives a 1-based number, so index 0 shows "1.". The answer
                // div uses the index as its id, so showhide toggles exactly that div.
                data = (position + 1).ToString() + "." + aesobj.DecryptText(qlist[position].qdesc, this.GetString(Resource.String.secretkey)) + "<p align=\"right\">[" + qlist[position].year + "][" + qlist[position].marks + "M][" + qlist[position].subjectname + "]</p><br><a href=\"javascript:showhide('" + position.ToString() + "')\">View/Hide Answer</a><div id=\"" + position.ToString() + "\" style=\"display:none;\"><b>Answer : " + qlist[position].qanswer + "</b></div><br><br>";
            }
            string header = "<html><head><script type=\"text/x-mathjax-config\"> MathJax.Hub.Config({extensions: [\"tex2jax.js\"], jax: [\"input/TeX\", \"output/HTML-CSS\"],tex2jax: { inlineMath:[['$','$'], [\"\\\\(\",\"\\\\)\"]],      displayMath: [ ['$$','$$'], [\"\\\\[\",\"\\\\]\"]],processEscapes: true},\"HTML-CSS\": { availableFonts: [\"TeX\"] }});</script><script type=\"text/x-mathjax-config\">\nMathJax.Hub.Config({messageStyle: \"none\",  tex2jax: {preview: \"none\"}});</script><script type=\"text/javascript\" src=\"MathJax/MathJax.js\"></script><script type=\"text/javascript\"> function showhide(id) {    var e = document.getElementById(id);    e.style.display = (e.style.display == 'block') ? 'none' : 'block'; }</script></head><body>";
            string footer = "</body></html>";
            // The base URL points at the app's assets folder, so the relative script path
            // MathJax/MathJax.js resolves to files bundled there.
            webview.LoadDataWithBaseURL("file:///android_asset/", header + data + footer, "", "UTF-8", "");
        }
    }
}
