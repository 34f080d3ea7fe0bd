// Stand-in for Android.Content, Android.Content.Res and Android.OS (Xamarin.Android): only the members that the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        public AssetManager Assets { get; } = new AssetManager();
    }

    public class Intent
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        internal Type Type { get; }

        public Intent(Context packageContext, Type type) => Type = type;
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.TryGetValue(name, out string value) ? value : null;
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        // The app's Assets folder is copied beside the build output.
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}

namespace Android.OS
{
    public class Bundle { }
}
