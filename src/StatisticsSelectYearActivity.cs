namespace GateComputerScience
{
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System.Collections.Generic;
    using System.Data;
    using Android.Content;

    [Activity(Label = "StatisticsSelectYearActivity")]
    public class StatisticsSelectYearActivity : Activity
    {
        ListView subListView;
        TextView title;
        List<QuestionPaper> qpList;
        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.prepareSelectSubjectLayout);
            ActionBar.Hide();
            //get layout objects
            title = FindViewById<TextView>(Resource.Id.title);
            subListView = FindViewById<ListView>(Resource.Id.subListView);
            qpList = new List<QuestionPaper>();
            title.Text = "Statistics YearWise";
            //get query results
            DatabaseInteraction obj = new DatabaseInteraction();
            // The join with questions drops any paper that has no questions, and distinct
            // collapses the per-question duplicates to one row per paper.
            string query = "select distinct qp.qp_year,ins_short_form,qp_no_of_questions,qp_marks from questionpaper qp,questions q,institutes i where qp.ins_id=i.ins_id and q.qp_year=qp.qp_year";

            DataSet ds = obj.GetData(query);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // List positions match adapter positions, which lets the click handler index
                // qpList with e.Position.
                qpList.Add(new QuestionPaper
                {
                    year = row[0].ToString(),
                    institute = row[1].ToString(),
                    questions = row[2].ToString(),
                    marks = row[3].ToString()
                });
            }
            //finally we set the list adapter to the listview to show the contents
            QuestionPaperListViewAdapter adapter = new QuestionPaperListViewAdapter(this, qpList);
            subListView.Adapter = adapter;
            subListView.ItemClick += SubListView_ItemClick;
        }
        private void SubListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // When one of the item is clicked, an intent is created to the new activity
            Intent intent = new Intent(this, typeof(StatisticsYearWiseActivity));
            //String "Year" contains the year of the qp of the item selected
            intent.PutExtra("Year", qpList[e.Position].year);
            StartActivity(intent);
        }
    }
}
