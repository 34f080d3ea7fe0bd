/*
 * Works like the subject-wise browser, but for all questions of one paper year, given by the Year
 * intent extra, and it shows the subject in place of the topic. OnCreate loads rows into qlist,
 * wires the answer, navigation and flag buttons, and renders the first question. Each write is an
 * update keyed by qp_year and q_no, followed by reloadQuestions, which re-queries and redraws at
 * currentindex. renderquestion chooses between the answered panel and the input panels and shows
 * the decrypted description through MathJax in a WebView. The year and q_no values are
 * quote-doubled before going into each update and lookup.
 */
using System;
using Android.App;
using Android.Webkit;
using Android.Graphics;
using System.Data;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using System.Linq;

namespace GateComputerScience
{
	[Activity (Label = "QuestionsYearWiseActivity")]			
	public class QuestionsYearWiseActivity : Activity
	{
		TextView title, qno, subjectname, marks, optionResponse, numericResponse;
		Button btnA, btnB, btnC, btnD, btnSubmit, btnPrevious, btnNext, btnPallet;
		EditText numericanswer;
		Android.Webkit.WebView qwebview;
		LinearLayout optionLayout, numericLayout;
		List<QuestionClass> qlist;
		DatabaseInteraction obj;
		EncryptionAlgorithm aesObject;
		/// <summary>
		/// Wraps each decrypted description. It sets MathJax inline and display delimiters, hides
		/// its messages and previews, and loads MathJax/MathJax.js by a path that resolves against
		/// the asset base URL.
		/// </summary>
		string header = "<html><head><script type=\"text/x-mathjax-config\"> MathJax.Hub.Config({extensions: [\"tex2jax.js\"], jax: [\"input/TeX\", \"output/HTML-CSS\"],tex2jax: { inlineMath:[['$','$'], [\"\\\\(\",\"\\\\)\"]],      displayMath: [ ['$$','$$'], [\"\\\\[\",\"\\\\]\"]],processEscapes: true},\"HTML-CSS\": { availableFonts: [\"TeX\"] }});</script><script type=\"text/x-mathjax-config\">\nMathJax.Hub.Config({messageStyle: \"none\",  tex2jax: {preview: \"none\"}});</script><script type=\"text/javascript\" src=\"MathJax/MathJax.js\"></script></head><body>";
		string footer = "</body></html>";
		/// <summary>
		/// Set once from the first load and used for navigation bounds; reloadQuestions leaves it
		/// unchanged.
		/// </summary>
		int qcount;
		TextView txtqans,userresponse,status;
		LinearLayout responseLayout;
		/// <summary>
		/// Position in qlist, kept across reloads so the same slot is redrawn after each update.
		/// </summary>
		int currentindex;
		/// <summary>
		/// Year from the intent, used as the query filter, the title and the year of every
		/// QuestionClass.
		/// </summary>
		string text;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.QuestionsYearWise);
			ActionBar.Hide ();
			title = FindViewById<TextView> (Resource.Id.txtTitle);
			qno = FindViewById<TextView> (Resource.Id.txtqno);
			subjectname = FindViewById<TextView> (Resource.Id.txtsubname);
			marks = FindViewById<TextView> (Resource.Id.txtmarks);
			optionResponse = FindViewById<TextView> (Resource.Id.txtoptionReponse);
			btnA = FindViewById<Button> (Resource.Id.btnA);
			btnB = FindViewById<Button> (Resource.Id.btnB);
			btnC = FindViewById<Button> (Resource.Id.btnC);
			btnD = FindViewById<Button> (Resource.Id.btnD);
			btnSubmit = FindViewById<Button> (Resource.Id.btnSubmit);
			btnPrevious = FindViewById<Button> (Resource.Id.btnPrevious);
			btnNext = FindViewById<Button> (Resource.Id.btnNext);
			btnPallet = FindViewById<Button> (Resource.Id.btnPallet);
			qwebview = FindViewById<WebView> (Resource.Id.qwebview);
			responseLayout = FindViewById<LinearLayout> (Resource.Id.responseLayout);
			optionLayout = FindViewById<LinearLayout> (Resource.Id.optionLayout);
			numericLayout = FindViewById<LinearLayout> (Resource.Id.numericLayout);
			txtqans = FindViewById<TextView> (Resource.Id.txtqans);
			userresponse = FindViewById<TextView> (Resource.Id.txtuserresponse);
			status = FindViewById<TextView> (Resource.Id.txtstatus);
			numericanswer = FindViewById<EditText> (Resource.Id.txtnumbericanswer);
			qlist = new List<QuestionClass> ();
			obj = new DatabaseInteraction ();
			aesObject = new EncryptionAlgorithm ();
			// Needed so the MathJax scripts in the header can typeset the question text.
			qwebview.Settings.JavaScriptEnabled = true;
			// A missing extra falls back to a placeholder, which then filters on qp_year and
			// matches no rows unless a year has that text.
			text = Intent.GetStringExtra("Year") ?? "Data not available";
			title.Text = text;
			DataRow dr;
			// Only questions and subject are joined, so unlike the subject-wise list, no topic row
			// is needed for a question to appear.
			string query = "select q_no,sub_name,q_marks,q_type,q_answer,q_attempted,q_rflag from questions q,subject s where q.sub_id=s.sub_id and q.qp_year='" + text.Replace ("'", "''") + "'";
			DataSet ds = obj.GetData (query);
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
				dr = ds.Tables [0].Rows [i];
			
				// year is taken from the filter value, not from the row, since qp_year is not
				// selected. It equals the stored qp_year because of the filter, which lets the
				// later updates hit the row.
				qlist.Add (new QuestionClass { 
					year = text,
					qno = dr ["q_no"].ToString (),
					subjectname = dr ["sub_name"].ToString (),
					marks = dr ["q_marks"].ToString (), 
					qtype=dr["q_type"].ToString(),
					qanswer=dr["q_answer"].ToString(),
					response=dr["q_attempted"].ToString(),
					rflag=dr["q_rflag"].ToString()
				});
			}
			qcount = qlist.Count;
			currentindex = 0;
			// With an empty result nothing is rendered, and nothing can be answered or marked.
			if (qcount > 0) {
				renderquestion (currentindex);
			} else {
				optionLayout.Visibility = ViewStates.Gone;
				numericLayout.Visibility = ViewStates.Gone;
				btnPallet.Enabled = false;
			}
			// Set after the first render. With one question Next starts disabled; with 4 questions
			// Next starts enabled and Previous stays disabled until the first Next click.
			btnPrevious.Enabled = false;
			btnNext.Enabled = qcount > 1;
			// Writes the letter and the YES or NO grade for the current question, then reloads so
			// the list sees the new response and the screen switches to the answered panel. B, C
			// and D differ only in the letter.
			btnA.Click += delegate {
				string query1="";
				if(answerCorrect(qlist[currentindex].qtype,qlist[currentindex].qanswer,"A")){
					query1="update questions set q_attempted='A',q_anscorrect='YES' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}else{
					query1="update questions set q_attempted='A',q_anscorrect='NO' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				renderquestion (currentindex);
			};
			btnB.Click += delegate {
				string query1="";
				if(answerCorrect(qlist[currentindex].qtype,qlist[currentindex].qanswer,"B")){
					query1="update questions set q_attempted='B',q_anscorrect='YES' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}else{
					query1="update questions set q_attempted='B',q_anscorrect='NO' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				renderquestion (currentindex);
			};
			btnC.Click += delegate {
				string query1="";
				if(answerCorrect(qlist[currentindex].qtype,qlist[currentindex].qanswer,"C")){
					query1="update questions set q_attempted='C',q_anscorrect='YES' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}else{
					query1="update questions set q_attempted='C',q_anscorrect='NO' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				renderquestion (currentindex);
				
			};
			btnD.Click += delegate {
				string query1="";
				if(answerCorrect(qlist[currentindex].qtype,qlist[currentindex].qanswer,"D")){
					query1="update questions set q_attempted='D',q_anscorrect='YES' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}else{
					query1="update questions set q_attempted='D',q_anscorrect='NO' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				renderquestion (currentindex);
				
			};
			// The quote-doubled copy goes into the SQL while grading gets the raw text. A blank
			// entry is stored as an empty response, which renderquestion then treats as answered.
			btnSubmit.Click += delegate {
				string query1="";
				string answer=numericanswer.Text.Replace("'","''");
				if(answerCorrect(qlist[currentindex].qtype,qlist[currentindex].qanswer,numericanswer.Text)){
					query1="update questions set q_attempted='" +answer+"',q_anscorrect='YES' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}else{
						query1="update questions set q_attempted='" +answer+"',q_anscorrect='NO' where qp_year='"+qlist[currentindex].year.Replace("'","''")+"' and q_no='"+qlist[currentindex].qno.Replace("'","''")+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				renderquestion (currentindex);
				
			};
			// Moving off the last index re-enables Next, and reaching index 0 disables Previous.
			btnPrevious.Click += delegate {
				if (currentindex == (qcount - 1)) {
					btnNext.Enabled = true;
				}
				currentindex--;
				if (currentindex == 0) {
					btnPrevious.Enabled = false;
				}
				renderquestion (currentindex);
			};
			// Reaching qcount - 1 disables Next, so the two navigation buttons keep currentindex
			// within 0 to qcount - 1.
			btnNext.Click += delegate {
				if (currentindex == 0) {
					btnPrevious.Enabled = true;
				}
				currentindex++;
				if (currentindex == (qcount - 1)) {
					btnNext.Enabled = false;
				}
				renderquestion (currentindex);
			};
			// Acts as the mark toggle: the label that renderquestion set from q_rflag decides
			// whether ON or OFF is written.
			btnPallet.Click += delegate {
				if(btnPallet.Text=="MARK"){
					obj.InsertUpdateDelete("update questions set q_rflag='ON' where qp_year='" + qlist[currentindex].year.Replace("'","''") + "' and q_no='" + qlist[currentindex].qno.Replace("'","''") + "'");
				}
				if(btnPallet.Text=="UNMARK"){
					obj.InsertUpdateDelete("update questions set q_rflag='OFF' where qp_year='" + qlist[currentindex].year.Replace("'","''") + "' and q_no='" + qlist[currentindex].qno.Replace("'","''") + "'");
				}
				reloadQuestions();
				renderquestion(currentindex);
			};

		}
		/// <summary>
		/// Rebuilds qlist with the same year query as OnCreate and redraws currentindex, so flags
		/// and responses written just before appear on screen.
		/// </summary>
		private void reloadQuestions(){
			qlist = new List<QuestionClass> ();
			DataRow dr;
			string query = "select q_no,sub_name,q_marks,q_type,q_answer,q_attempted,q_rflag from questions q,subject s where q.sub_id=s.sub_id and q.qp_year='" + text.Replace ("'", "''") + "'";
			DataSet ds = obj.GetData (query);
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
				dr = ds.Tables [0].Rows [i];

				qlist.Add (new QuestionClass { 
					year = text,
					qno = dr ["q_no"].ToString (),
					subjectname = dr ["sub_name"].ToString (),
					marks = dr ["q_marks"].ToString (), 
					qtype=dr["q_type"].ToString(),
					qanswer=dr["q_answer"].ToString(),
					response=dr["q_attempted"].ToString(),
					rflag=dr["q_rflag"].ToString()
				});
			}
			renderquestion (currentindex);
			
		}
		/// <summary>
		/// The same views serve every question, so the typed answer, option colours, hidden option
		/// text and mark label are reset before the number, subject and marks are filled.
		/// </summary>
		private void renderquestion(int position){
			btnPallet.Text = "MARK";
			btnA.SetBackgroundColor (Color.Orange);
			btnB.SetBackgroundColor (Color.Orange);
			btnC.SetBackgroundColor (Color.Orange);
			btnD.SetBackgroundColor (Color.Orange);
			optionResponse.Visibility = ViewStates.Invisible;
			numericanswer.Text = "";
			qno.Text = qlist [position].qno;
			subjectname.Text = qlist [position].subjectname;
			marks.Text = qlist [position].marks;
			// UNMARK here tells the pallet handler to write OFF on the next click.
			if (qlist [position].rflag == "ON") {
				btnPallet.Text = "UNMARK";
			}
		    
			// Only the exact text NULL in q_attempted counts as unanswered. Otherwise the key, the
			// stored response and a grade recomputed by answerCorrect are shown, not the saved
			// q_anscorrect.
			if (qlist[position].response != "NULL") {
				optionLayout.Visibility = ViewStates.Gone;				
				numericLayout.Visibility = ViewStates.Gone;
				responseLayout.Visibility = ViewStates.Visible;
				txtqans.Text="Ans: "+qlist[position].qanswer;
				userresponse.Text="Your Response: "+qlist[position].response;
				if(answerCorrect(qlist[position].qtype,qlist[position].qanswer,qlist[position].response)){
					status.Text="That\'s right";
					status.SetTextColor(Color.Green);
				}
				else{
					status.Text="You\'re Wrong";
					status.SetTextColor(Color.Red);
				}
				
				
			} else {
				// An unanswered question of any other type leaves the panels as the previous
				// question set them.
				if (qlist [position].qtype == "PROBLEMS" || qlist [position].qtype == "RECALL") {
					optionLayout.Visibility = ViewStates.Visible;
					numericLayout.Visibility = ViewStates.Gone;
					responseLayout.Visibility = ViewStates.Gone;
				}
				if (qlist [position].qtype == "NUMERIC") {
					optionLayout.Visibility = ViewStates.Gone;
					numericLayout.Visibility = ViewStates.Visible;
					responseLayout.Visibility = ViewStates.Gone;
		               
				}
			}
			// The description is not held in qlist, so each render runs its own lookup for this
			// question.
			string desc = obj.ExecScalar ("select q_desc from questions where qp_year='" + qlist [position].year.Replace ("'", "''") + "' and q_no='" + qlist [position].qno.Replace ("'", "''") + "'");
			// q_desc is stored encrypted. The key comes from the secretkey string resource, and
			// the decrypted HTML body is wrapped between header and footer.
			qwebview.LoadDataWithBaseURL("file:///android_asset/", header+aesObject.DecryptText(desc,GetString (Resource.String.secretkey))+footer, "",
				"UTF-8", "");
		}
		/// <summary>
		/// PROBLEMS and RECALL need an exact string match. NUMERIC uses an inclusive low TO high
		/// range, or an exact string match when there is no TO. Every other type returns false. For
		/// example, key 10TO12 splits into 10 and 12, so 11.5 is correct, 12.01 is not, and abc
		/// fails parsing and is wrong.
		/// </summary>
		private bool answerCorrect(string qtype,string qanswer,string uresponse){
			if (qtype == "PROBLEMS" || qtype== "RECALL") {
				if (qanswer == uresponse) {
					return true;
				} else {
					return false;
				}
			} else if (qtype == "NUMERIC") {
				// Split drops empty pieces, so the key needs text on both sides of TO to yield the
				// two bounds read below.
				if (qanswer.Contains ("TO")) {
					string[] bounds = qanswer.Split (new string[]{ "TO" }, StringSplitOptions.RemoveEmptyEntries);
					double value;
					if (!double.TryParse (uresponse, out value)) {
						return false;
					}
					 
					if (value >= Convert.ToDouble (bounds [0]) && value <= Convert.ToDouble (bounds [1])) {
						return true;
					} else {
						return false;
					}
				}
				if (qanswer == uresponse) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
	}
}
