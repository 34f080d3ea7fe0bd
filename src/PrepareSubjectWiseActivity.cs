/*
 * Shows the questions of one subject, named by the "SubjectName" extra, one at a time in a
 * WebView, with a spinner that narrows them to a topic. OnCreate fills the spinner with "ALL" plus
 * each distinct topic that has questions in this subject, then wires the spinner and the prev and
 * next buttons. A spinner selection calls RenderWebView, which queries the matching questions into
 * qlist and resets paging. The buttons step currentindex and call loadquestions, which decrypts
 * the question text and loads an HTML page with MathJax and an answer toggle.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using System.Data;
using Android.Webkit;
using Android.Views;
using System.Collections.Generic;
using Android.Content;

namespace GateComputerScience
{
    [Activity(Label = "PrepareSubjectWiseActivity")]
    public class PrepareSubjectWiseActivity : Activity
    {
        TextView title;
        Spinner spintopic;
        DatabaseInteraction obj;
        WebView displayquestionswebview;
        ArrayAdapter<String> adapter;
        EncryptionAlgorithm aesobj;
        List<QuestionClass> qlist;
        int qcount;
        int currentindex;
        Button prev, next;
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
            obj = new DatabaseInteraction();
            ActionBar.Hide();
            title = FindViewById<TextView>(Resource.Id.insname);
            spintopic = FindViewById<Spinner>(Resource.Id.spinner);
            displayquestionswebview = FindViewById<WebView>(Resource.Id.webview);
            displayquestionswebview.Settings.JavaScriptEnabled = true;
            // Without the extra, the placeholder text becomes both the title and the subject name
            // used in every query below.
            string subjectname = Intent.GetStringExtra("SubjectName") ?? "Data not available";
            title.Text = subjectname;
            adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            aesobj = new EncryptionAlgorithm();
            // The joins require the question's topic to belong to the same subject, so every
            // listed topic has at least one question in this subject.
            string query = "select distinct t.topic_name from questions q,subject s,topic t where q.sub_id=s.sub_id and s.sub_id=t.sub_id and q.topic_id=t.topic_id and s.sub_name='" + subjectname.Replace("'", "''") + "'";
            // "ALL" is added before the topics so it is position 0 and the default selection.
            adapter.Add("ALL");
            DataSet ds = obj.GetData(query);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                adapter.Add(row[0].ToString());
            }
            spintopic.Adapter = adapter;
            spintopic.ItemSelected += (sender, e) =>
            {
                RenderWebView(subjectname, adapter.GetItem(e.Position).ToString());
            };

            qlist = new List<QuestionClass>();
            prev = FindViewById<Button>(Resource.Id.prevbutton);
            next = FindViewById<Button>(Resource.Id.nextbutton);
            // Trace with qcount 4: from index 3, pressing prev re-enables next and moves to 2.
            // Further presses reach 0, which disables prev.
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
            // enabled buttons keep the index inside the list.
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
        /// Both buttons are enabled first and narrowed after the list is rebuilt, so the button
        /// state always matches the new result.
        /// </summary>
        private void RenderWebView(String subject, String topicname)
        {
            prev.Enabled = true;
            next.Enabled = true;
            string query = "";
            qlist = new List<QuestionClass>();
            if (topicname == "ALL")
            {
                // With "ALL" only the topic-name filter is dropped. The topic join stays, so only
                // questions with a topic of this subject appear.
                query = "select qp_year,q_no,q_desc,q_answer,q_marks from questions q,subject s,topic t where q.sub_id=s.sub_id and t.sub_id=s.sub_id and q.topic_id=t.topic_id and s.sub_name='" + subject.Replace("'", "''") + "'";
            }
            else
            {
                query = "select qp_year,q_no,q_desc,q_answer,q_marks from questions q,subject s,topic t where q.sub_id=s.sub_id and t.sub_id=s.sub_id and q.topic_id=t.topic_id and s.sub_name='" + subject.Replace("'", "''") + "' and t.topic_name='" + topicname.Replace("'", "''") + "'";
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
            // For example, one result leaves both buttons disabled, and three results leave only
            // next enabled.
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
                // resource. The answer div takes the index as its id so that showhide toggles it.
                data = (position + 1).ToString() + "." + aesobj.DecryptText(qlist[position].qdesc, this.GetString(Resource.String.secretkey)) + "<p align=\"right\">[" + qlist[position].year + "][" + qlist[position].marks + "M]</p><br><a href=\"javascript:showhide('" + position.ToString() + "')\">View/Hide Answer</a><div id=\"" + position.ToString() + "\" style=\"display:none;\"><b>Answer : " + qlist[position].qanswer + "</b></div><br><br>";
            }

            // The assets base URL lets the header's relative MathJax path load from the bundled
            // files.
            displayquestionswebview.LoadDataWithBaseURL("file:///android_asset/", header + data + footer, "", "UTF-8", "");
        }
    }
}
