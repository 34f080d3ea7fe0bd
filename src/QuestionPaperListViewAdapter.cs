/*
 * Feeds QuestionPaper rows to a list view. The adapter answers count, item and id by position from
 * one list, and fills a row layout with the paper's four fields as text.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace GateComputerScience
{
    /// <summary>
    /// Draws the question papers in list order, so that a row's position indexes the same list.
    /// </summary>
    public class QuestionPaperListViewAdapter : BaseAdapter<QuestionPaper>
    {
        Activity context;
        List<QuestionPaper> items;

        public QuestionPaperListViewAdapter(Activity context, List<QuestionPaper> items)
        {
            this.context = context;
            // The caller's list itself is kept, not a copy.
            this.items = items;
        }

        public override QuestionPaper this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override long GetItemId(int position)
        {
            // The id is just the position, so it names a row only while the list keeps its order.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when one is passed in. Every field is set below on each
            // call, so a reused row shows nothing of the paper it showed before.
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.QuestionPaperListViewRow, null);
            view.FindViewById<TextView>(Resource.Id.qpYear).Text = items[position].year;
            view.FindViewById<TextView>(Resource.Id.qpInstitute).Text = items[position].institute;
            view.FindViewById<TextView>(Resource.Id.qpQuestions).Text = items[position].questions + " questions";
            view.FindViewById<TextView>(Resource.Id.qpMarks).Text = items[position].marks + " marks";
            return view;
        }
    }

    /// <summary>
    /// A question paper row: its year, institute, number of questions and marks, as text.
    /// </summary>
    public class QuestionPaper
    {
        public string year { get; set; }
        public string institute { get; set; }
        public string questions { get; set; }
        public string marks { get; set; }
    }
}
