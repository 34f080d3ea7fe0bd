using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace GateComputerScience
{
    /// <summary>
    /// Draws the subjects in list order, so that a row's position indexes the same list.
    /// </summary>
    public class SubjectListViewAdapter : BaseAdapter<Subject>
    {
        Activity context;
        List<Subject> items;

        public SubjectListViewAdapter(Activity context, List<Subject> items)
        {
            this.context = context;
            this.items = items;
        }

        public override Subject this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.SubjectListViewRow, null);
            view.FindViewById<TextView>(Resource.Id.subShortForm).Text = items[position].short_form;
            view.FindViewById<TextView>(Resource.Id.subName).Text = items[position].subject_name;
            view.FindViewById<TextView>(Resource.Id.subCount).Text = items[position].count + " questions";
            return view;
        }
    }

    /// <summary>
    /// A subject row: its short form, name and number of questions, as text.
    /// </summary>
    public class Subject
    {
        public string short_form { get; set; }
        public string subject_name { get; set; }
        public string count { get; set; }
    }
}
