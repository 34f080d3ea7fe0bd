/*
 * Draws a bar chart of the total marks asked in one subject, named by the "SubjectName" extra, for
 * each year. One query sums q_marks per year in ascending year order. Each result row becomes a
 * BarModel whose legend is the year and whose value is that sum, and the array is then handed to
 * the chart.
 */
namespace GateComputerScience
{
    using System;
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System.Data;
    using BarChart;
    using Android.Graphics;
    using Android.Content;

    [Activity(Label = "StatisticsSubjectWiseActivity")]
    public class StatisticsSubjectWiseActivity : Activity
    {
        DatabaseInteraction obj;
        BarModel[] bars;
        TextView tv;
        TextView title;
        BarChartView bc;
        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.statsLayout);
            obj = new DatabaseInteraction();

            ActionBar.Hide();
            bc = FindViewById<BarChartView>(Resource.Id.BarChart);
            tv = FindViewById<TextView>(Resource.Id.textView);
            //get the intent value and assign it to the textview
            string subject = Intent.GetStringExtra("SubjectName") ?? "Data not available";
            tv.Text = subject;
            title = FindViewById<TextView>(Resource.Id.insfullname);
            title.Text = "Subject Wise Stats";

            string query;
            //get query execution for the number of marks asked in a subject wise year wise
            query = "select qp_year,sum(q_marks) from subject s,questions q where q.sub_id=s.sub_id and s.sub_name='" + subject.Replace("'", "''") + "' group by qp_year order by qp_year asc";
            DataSet ds = obj.GetData(query);
            // The array is sized from the row count so each row fills one slot in order; for
            // example, five years give bars[0] through bars[4].
            bars = new BarModel[ds.Tables[0].Rows.Count];
            //assign the values from query to the model class data to display graph
            int index = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The summed marks are read as text and parsed to an int for the bar's value.
                bars[index] = new BarModel()
                {
                    Value = Convert.ToInt32(row[1].ToString()),
                    Legend = row[0].ToString()
                };
                index++;
            }
            bc.BarColor = Color.Black;
            bc.BarColor = Color.CornflowerBlue;
            // ItemsSource is assigned after the array is fully filled, so the chart receives every
            // bar at once.
            bc.ItemsSource = bars;
        }
    }
}
