/*
 * Draws a bar chart of the total marks per subject for one year, named by the "Year" extra.
 * Subjects are labelled by short form and sorted from most to fewest marks, and each query row
 * becomes one BarModel.
 */
namespace GateComputerScience
{
    using System;
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System.Data;
    using Android.Graphics;
    using BarChart;

    [Activity(Label = "StatisticsYearWiseActivity")]
    public class StatisticsYearWiseActivity : Activity
    {
        DatabaseInteraction obj;
        BarModel[] bars;
        TextView tv;
        BarChartView bc;
        protected override void OnCreate(
            Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.statsLayout);
            ActionBar.Hide();
            obj = new DatabaseInteraction();

            bc = FindViewById<BarChartView>(Resource.Id.BarChart);
            tv = FindViewById<TextView>(Resource.Id.textView);
            string year = Intent.GetStringExtra("Year") ?? "Data not available";
            tv.Text = year;
            string query;
            // Grouping by sub_short_form merges any subjects that share a short form into a single
            // bar.
            query = "select sub_short_form,sum(q_marks) from subject s,questions q where q.sub_id=s.sub_id and q.qp_year='" + year.Replace("'", "''") + "' group by sub_short_form order by sum(q_marks) desc";
            DataSet ds = obj.GetData(query);
            // The array length equals the row count, and index advances once per row, so every
            // slot is filled in query order.
            bars = new BarModel[ds.Tables[0].Rows.Count];
            int index = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The summed marks are parsed from text into the bar value, and the short form
                // becomes its legend.
                bars[index] = new BarModel()
                {
                    Value = Convert.ToInt32(row[1].ToString()),
                    Legend = row[0].ToString()
                };
                index++;
            }

            bc.BarColor = Color.Black;
            bc.BarColor = Color.CornflowerBlue;
            bc.ItemsSource = bars;
        }
    }
}
