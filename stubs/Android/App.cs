// Stand-in for Android.App (Xamarin.Android): only the members that the app calls; not the real Android.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class ActionBar
    {
        // The screen that the stand-in prints has no action bar to hide.
        public void Hide() { }
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        internal View ContentView { get; private set; }
        public Intent Intent { get; internal set; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void Create() => OnCreate(null);
        public void SetContentView(int layoutResID) => ContentView = Device.Inflate(layoutResID);
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
        public void StartActivity(Intent intent) => Device.Start(intent);
        public void Finish() => Device.Finish(this);
        public string GetString(int resId) => Device.String(resId);
    }
}
