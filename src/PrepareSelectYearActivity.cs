/*
 * Lists question papers that have at least one question, one row per year with the institute short
 * form, number of questions and marks. Tapping a row opens a year-wise screen for that year,
 * passed as "Year". Which screen opens depends on whether this activity was started with a
 * "Practice" extra.
 */
namespace GateComputerScience
{
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System.Collections.Generic;
    using System.Data;
    using Android.Content;

    [Activity(Label = "PrepareSelectYearActivity")]
    public class PrepareSelectYearActivity : Activity
    {
        ListView subListView;
        TextView title;
        /// <summary>
        /// The adapter is built from this list in the same order, so a row's e.Position indexes it
        /// directly.
        /// </summary>
        List<QuestionPaper> qpList;

        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.prepareSelectSubjectLayout);
            ActionBar.Hide();
            title = FindViewById<TextView>(Resource.Id.title);
            subListView = FindViewById<ListView>(Resource.Id.subListView);
            qpList = new List<QuestionPaper>();
            title.Text = "Select Year";
            DatabaseInteraction obj = new DatabaseInteraction();
            // The join with questions keeps only papers that have questions, and distinct
            // collapses the one-row-per-question output of that join.
            string query = "select distinct qp.qp_year,ins_short_form,qp_no_of_questions,qp_marks from questionpaper qp,questions q,institutes i where qp.ins_id=i.ins_id and q.qp_year=qp.qp_year";

            DataSet ds = obj.GetData(query);
            //get the values of the query and insert it into the object added to the list
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                qpList.Add(new QuestionPaper
                {
                    year = row[0].ToString(),
                    institute = row[1].ToString(),
                    questions = row[2].ToString(),
                    marks = row[3].ToString()
                });
            }

            QuestionPaperListViewAdapter adapter = new QuestionPaperListViewAdapter(this, qpList);
            subListView.Adapter = adapter;
            subListView.ItemClick += SubListView_ItemClick;
        }
        private void SubListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // With no "Practice" extra on the incoming intent the tap opens
            // PrepareYearWiseActivity; otherwise it opens QuestionsYearWiseActivity.
            Intent intent = new Intent(this, Intent.GetStringExtra("Practice") == null ? typeof(PrepareYearWiseActivity) : typeof(QuestionsYearWiseActivity));
            //"Year" from the intent gets the value of the qp of the item selected in the listview
            intent.PutExtra("Year", qpList[e.Position].year);
            StartActivity(intent);
        }
    }
}
