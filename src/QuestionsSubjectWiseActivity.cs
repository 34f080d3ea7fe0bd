/*
 * Shows the questions of one subject, chosen by the SubjectName intent extra, one at a time. The
 * user can answer each question or flag it, and each action is written back to the questions
 * table. OnCreate loads the rows into qList, wires the buttons and renders index 0. Every answer
 * or flag click runs an update keyed by qp_year and q_no, and then reloadQuestions re-reads the
 * whole list so qList matches the database before the screen is redrawn. RenderQuestion picks the
 * panel from the stored response and the question type, then fetches and decrypts the question
 * text into a WebView that typesets TeX with MathJax. answerCorrect holds the grading rules, used
 * both when an answer is saved and when a past response is shown.
 */
using System;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using System.Data;
using Android.Graphics;

namespace GateComputerScience
{
	[Activity (Label = "QuestionsSubjectWiseActivity")]			
	public class QuestionsSubjectWiseActivity : Activity
	{
		TextView title, Year, qno, topic, marks, optionresponse, numericresponse;
		WebView qwebview;
		Button btnA, btnB, btnC, btnD, btnSubmit, btnPrevious, btnNext, btnMark;
		LinearLayout optionLayout;
		EditText numericanswer;
		LinearLayout numericLayout;
		DatabaseInteraction obj;
		EncryptionAlgorithm aesobj;
		/// <summary>
		/// Wrapped around each decrypted description. It configures MathJax to read $...$ and
		/// \(...\) as inline TeX and $$...$$ and \[...\] as display math, hides its status messages
		/// and previews, and loads MathJax/MathJax.js by a relative path that resolves against the
		/// WebView base URL.
		/// </summary>
		string header="<html><head><script type=\"text/x-mathjax-config\"> MathJax.Hub.Config({extensions: [\"tex2jax.js\"], jax: [\"input/TeX\", \"output/HTML-CSS\"],tex2jax: { inlineMath:[['$','$'], [\"\\\\(\",\"\\\\)\"]],      displayMath: [ ['$$','$$'], [\"\\\\[\",\"\\\\]\"]],processEscapes: true},\"HTML-CSS\": { availableFonts: [\"TeX\"] }});</script><script type=\"text/x-mathjax-config\">\nMathJax.Hub.Config({messageStyle: \"none\",  tex2jax: {preview: \"none\"}});</script><script type=\"text/javascript\" src=\"MathJax/MathJax.js\"></script></head><body>";
		string footer="</body></html>";
		/// <summary>
		/// Set once from the first load and used as the navigation bound; reloadQuestions replaces
		/// qList but does not update this count.
		/// </summary>
		int questionscount;
		/// <summary>
		/// Kept across reloads, so after an update the same position in the rebuilt list is shown
		/// again.
		/// </summary>
		int currentIndex;
		List<QuestionClass> qList;
		LinearLayout responseLayout;
		TextView txtqans,userresponse,status;
		/// <summary>
		/// Subject name from the intent, kept so reloadQuestions can rebuild the same query.
		/// </summary>
		string text;
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.QuestionsSubjectWise);
			ActionBar.Hide ();
			// When the extra is missing, the placeholder becomes both the title and the subject
			// filter, so the query finds no rows unless a subject has that name.
			text = Intent.GetStringExtra ("SubjectName") ?? "Data not available";
			title = FindViewById<TextView> (Resource.Id.txtTitle);
			Year = FindViewById<TextView> (Resource.Id.txtyear);
			qno = FindViewById<TextView> (Resource.Id.txtqno);
			topic = FindViewById<TextView> (Resource.Id.txttopic);
			marks = FindViewById<TextView> (Resource.Id.txtmarks);
			optionresponse = FindViewById<TextView> (Resource.Id.txtoptionReponse);
			qwebview = FindViewById<WebView> (Resource.Id.qwebview);
			btnA = FindViewById<Button> (Resource.Id.btnA);
			btnB = FindViewById<Button> (Resource.Id.btnB);
			btnC = FindViewById<Button> (Resource.Id.btnC);
			btnD = FindViewById<Button> (Resource.Id.btnD);
			btnSubmit = FindViewById<Button> (Resource.Id.btnSubmit);
			btnPrevious = FindViewById<Button> (Resource.Id.btnPrevious);
			btnNext = FindViewById<Button> (Resource.Id.btnNext);
			btnMark = FindViewById<Button> (Resource.Id.btnMark);
			optionLayout = FindViewById<LinearLayout> (Resource.Id.optionLayout);
			numericLayout = FindViewById<LinearLayout> (Resource.Id.numericLayout);
			obj = new DatabaseInteraction ();
			aesobj = new EncryptionAlgorithm ();
			qList = new List<QuestionClass> ();
			// The MathJax scripts in the header run as JavaScript, so math is not typeset without
			// this.
			qwebview.Settings.JavaScriptEnabled = true;
			responseLayout = FindViewById<LinearLayout> (Resource.Id.responseLayout);
			txtqans = FindViewById<TextView> (Resource.Id.txtqans);

			userresponse = FindViewById<TextView> (Resource.Id.txtuserresponse);
			status = FindViewById<TextView> (Resource.Id.txtstatus);

			numericanswer = FindViewById<EditText> (Resource.Id.txtnumbericanswer);
			title.Text = text;
			optionLayout.Visibility = ViewStates.Gone;
			numericLayout.Visibility = ViewStates.Gone;
			// Inner join of questions, subject and topic: a question is listed only when its
			// subject name matches and its topic_id exists in topic for the same subject. Single
			// quotes in the name are doubled so they stay inside the SQL string literal.
			string query = "select qp_year,q_no,topic_name,q_marks,q_type,q_answer,q_attempted,q_rflag from questions q,subject s,topic t where q.sub_id=s.sub_id and s.sub_id=t.sub_id and s.sub_name='" + text.Replace ("'", "''") 
				+ "' and q.topic_id=t.topic_id";
			DataSet ds = obj.GetData (query);
			{
				// The first six columns are read by position, so their order must match the select
				// list; the last two are read by name.
				foreach (DataRow dr in ds.Tables[0].Rows) {
					qList.Add (new QuestionClass {
						year = dr [0].ToString (),
						qno = dr [1].ToString (),
						topic = dr [2].ToString (),
						marks = dr [3].ToString (),
						qtype = dr [4].ToString (),
						qanswer = dr [5].ToString (),
					    response = dr["q_attempted"].ToString(),
						rflag=dr["q_rflag"].ToString()

					});
				}
			}
			questionscount = qList.Count;
			currentIndex = 0;
			btnPrevious.Enabled = false;
			// Next is disabled when only one question exists. With no questions Mark is disabled
			// too and nothing is rendered.
			btnNext.Enabled = questionscount > 1;
			btnMark.Enabled = questionscount > 0;
			if (questionscount > 0) {
				RenderQuestion (currentIndex);
			}
			// The button label, set by RenderQuestion from rflag, decides the direction: MARK
			// writes ON and UNMARK writes OFF. Any other label writes nothing but still reloads
			// and redraws.
			btnMark.Click += delegate {
				if(btnMark.Text=="MARK"){
					obj.InsertUpdateDelete ("update questions set q_rflag='ON' where qp_year='" + qList[currentIndex].year +"' and q_no='"+qList[currentIndex].qno+"'");
				}
				if(btnMark.Text=="UNMARK"){
					obj.InsertUpdateDelete ("update questions set q_rflag='OFF' where qp_year='" + qList[currentIndex].year +"' and q_no='"+qList[currentIndex].qno+"'");
				}
				reloadQuestions();
				RenderQuestion (currentIndex);

			};
			// Leaving the last question re-enables Next, and arriving at index 0 disables
			// Previous, so this button never takes the index below 0.
			btnPrevious.Click += delegate {
				if (currentIndex == (questionscount - 1)) {
					btnNext.Enabled = true;
				}
				currentIndex--;
				if (currentIndex == 0) {
					btnPrevious.Enabled = false;
				}
				RenderQuestion (currentIndex);
			};
			// With 3 questions: from index 0 the click enables Previous and moves to 1. A second
			// click moves to 2, which equals questionscount - 1, so Next is disabled.
			btnNext.Click += delegate {
				if (currentIndex == 0) {
					btnPrevious.Enabled = true;
				}
				currentIndex++;
				if (currentIndex == (questionscount - 1)) {
					btnNext.Enabled = false;
				}
				RenderQuestion (currentIndex);
			};
			// Stores the chosen letter in q_attempted and the grade in q_anscorrect for the row
			// matched by qp_year and q_no. B, C and D repeat this with their own letter. The
			// reload then switches the screen to the answered panel.
			btnA.Click += delegate {
				string query1="";
				if(answerCorrect(qList[currentIndex].qtype,qList[currentIndex].qanswer,"A")){
					query1="update questions set q_attempted='A',q_anscorrect='YES' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}else{
					query1="update questions set q_attempted='A',q_anscorrect='NO' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				RenderQuestion(currentIndex);
			};
			btnB.Click += delegate {
				string query1="";
				if(answerCorrect(qList[currentIndex].qtype,qList[currentIndex].qanswer,"B")){
					query1="update questions set q_attempted='B',q_anscorrect='YES' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}else{
					query1="update questions set q_attempted='B',q_anscorrect='NO' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				RenderQuestion(currentIndex);
			};
			btnC.Click += delegate {
				string query1="";
				if(answerCorrect(qList[currentIndex].qtype,qList[currentIndex].qanswer,"C")){
					query1="update questions set q_attempted='C',q_anscorrect='YES' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}else{
					query1="update questions set q_attempted='C',q_anscorrect='NO' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				RenderQuestion(currentIndex);
			};
			btnD.Click += delegate {
				string query1="";
				if(answerCorrect(qList[currentIndex].qtype,qList[currentIndex].qanswer,"D")){
					query1="update questions set q_attempted='D',q_anscorrect='YES' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}else{
					query1="update questions set q_attempted='D',q_anscorrect='NO' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				RenderQuestion(currentIndex);
			};
			// Only the copy placed in the SQL has its quotes doubled; grading uses the raw text,
			// as typed. A blank entry is saved as an empty response, which RenderQuestion then
			// treats as answered, because only the text NULL means unanswered.
			btnSubmit.Click += delegate {
				string query1="";
				string answer=numericanswer.Text.Replace("'","''");
				if(answerCorrect(qList[currentIndex].qtype,qList[currentIndex].qanswer,numericanswer.Text)){
					query1="update questions set q_attempted='" +answer+"',q_anscorrect='YES' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}else{
					query1="update questions set q_attempted='" +answer+"',q_anscorrect='NO' where qp_year='"+qList[currentIndex].year+"' and q_no='"+qList[currentIndex].qno+"'";
				}
				obj.InsertUpdateDelete(query1);
				reloadQuestions();
				RenderQuestion(currentIndex);

			};
		}
		/// <summary>
		/// Discards qList and rebuilds it with the same query as OnCreate, then renders
		/// currentIndex so that flags and responses just written appear. It does not reset
		/// questionscount or the navigation buttons.
		/// </summary>
		private void reloadQuestions(){
			qList = new List<QuestionClass> ();
			DataRow dr;
			string query = "select qp_year,q_no,topic_name,q_marks,q_type,q_answer,q_attempted,q_rflag from questions q,subject s,topic t where q.sub_id=s.sub_id and s.sub_id=t.sub_id and s.sub_name='" + text.Replace ("'", "''") + "' and q.topic_id=t.topic_id";
			DataSet ds = obj.GetData(query);
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
				dr = ds.Tables [0].Rows [i];
				qList.Add (new QuestionClass 
				           { year = dr[0].ToString(),
						qno = dr[1].ToString(),
						topic = dr[2].ToString(),
						marks = dr[3].ToString(),
						qtype = dr[4].ToString(),
						qanswer = dr[5].ToString(),
						response = dr["q_attempted"].ToString(),
						rflag=dr["q_rflag"].ToString()});
			}
			
			RenderQuestion (currentIndex);
		}
		/// <summary>
		/// One set of views serves every question, so the shared controls are reset before being
		/// filled. A response other than the text NULL shows the key, the response and the grade,
		/// and hides the input panels. An unanswered PROBLEMS or RECALL question gets the A to D
		/// panel, and a NUMERIC question gets the text entry. Any other type leaves the panels as
		/// the previous question left them.
		/// </summary>
		private void RenderQuestion(int position){
			numericanswer.Text = "";
			// This is the default label. It switches to UNMARK below when the flag is ON, and the
			// Mark click handler reads it.
			btnMark.Text = "MARK";
			btnA.SetBackgroundColor (Color.Orange);
			btnB.SetBackgroundColor (Color.Orange);
			btnC.SetBackgroundColor (Color.Orange);
			btnD.SetBackgroundColor (Color.Orange);
			optionresponse.Visibility = ViewStates.Invisible;
			qno.Text = qList [position].qno;
			Year.Text = qList [position].year;
			topic.Text = qList [position].topic;
			marks.Text = qList [position].marks;
			if (qList [position].rflag == "ON") {
				btnMark.Text = "UNMARK";
			} 
			if (qList [position].response != "NULL") {
				optionLayout.Visibility = ViewStates.Gone;				
				numericLayout.Visibility = ViewStates.Gone;
				responseLayout.Visibility = ViewStates.Visible;
				txtqans.Text="Ans: "+qList[position].qanswer;
				userresponse.Text="Your Response: "+qList[position].response;
				// The grade is recomputed from the stored answer and response; q_anscorrect is not
				// selected, so it is not read here.
				if(answerCorrect(qList[position].qtype,qList[position].qanswer,qList[position].response)){
					status.Text="That\'s right";
					status.SetTextColor(Color.Green);
				}
				else{
					status.Text="You\'re Wrong";
					status.SetTextColor(Color.Red);
				}
				
				
			} else {
				if (qList [position].qtype == "PROBLEMS" || qList [position].qtype == "RECALL") {
					optionLayout.Visibility = ViewStates.Visible;
					numericLayout.Visibility = ViewStates.Gone;
					responseLayout.Visibility = ViewStates.Gone;
				}
				if (qList [position].qtype == "NUMERIC") {
					optionLayout.Visibility = ViewStates.Gone;
					numericLayout.Visibility = ViewStates.Visible;
					responseLayout.Visibility = ViewStates.Gone;
				}
			}
			// The description is re-read per question because q_desc is not loaded into the list.
			// It is then decrypted with the secretkey resource.
			string desc = obj.ExecScalar ("select q_desc from questions where qp_year='" + qList [position].year + "' and q_no='" + qList [position].qno + "'");
		

			// The asset base URL lets the header's relative MathJax path load from the app assets.
			qwebview.LoadDataWithBaseURL ("file:///android_asset/", header + aesobj.DecryptText (desc,GetString (Resource.String.secretkey))+footer, "",
				"UTF-8", "");
		}

		/// <summary>
		/// PROBLEMS and RECALL need an exact, case-sensitive match, so A matches only A. For
		/// NUMERIC, a key containing TO is an inclusive range. With key 2.5TO3.0 the split gives
		/// 2.5 and 3.0, so 2.8 and 3.0 pass, 3.1 fails, and text that does not parse as a double
		/// fails. A NUMERIC key without TO is compared as a string, so 5.0 does not match 5. Any
		/// other type is never correct.
		/// </summary>
		private bool answerCorrect(string qtype,string qanswer,string uresponse){
			if (qtype == "PROBLEMS" || qtype== "RECALL") {
				if (qanswer == uresponse) {
					return true;
				} else {
					return false;
				}
			} else if (qtype == "NUMERIC") {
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
	/// <summary>
	/// Row holder whose values are all strings taken with ToString from DataRow columns. Each
	/// activity fills only the properties its query selects, so topic is set by the subject-wise
	/// list and subjectname by the year-wise list.
	/// </summary>
	public class QuestionClass{
		
	 public string year{ get; set;}
		public string qno{ get; set;}
		public string subjectname{ get; set;}
		public string topic{ get; set;}
		public string marks{ get; set;}
		public string qtype{ get; set;}
		public string qanswer{ get; set;}
		public string response{ get; set;}
		public string rflag{ get; set;}
		public string qdesc{ get; set;}
	}

}
