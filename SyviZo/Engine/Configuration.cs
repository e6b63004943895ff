using System;
using System.Collections.Generic;


namespace SyviZo.Engine
{
    /// <summary>
    /// Configuration file
    /// </summary>
    [Serializable]
    public class Configuration
    {
        private AppSettings _appSettings;

        /// <summary>
        /// A constructor
        /// </summary>
        public Configuration()
        {
            _appSettings = new AppSettings();
        }

        /// <summary>
        /// Retrieve a AppSettings
        /// </summary>
        public AppSettings AppSettings
        {
            get { return _appSettings; }
            set { _appSettings = value; }
        }
    }
    
    /// <summary>
    /// A set of AppSetting items
    /// </summary>
    public class AppSettings : System.Collections.Generic.IEnumerable<AppSetting>
    {
        List<AppSetting> _items;

        /// <summary>
        /// A constructor
        /// </summary>
        public AppSettings()
        {
            _items = new List<AppSetting>();
        }

        /// <summary>
        /// Retrieve a items
        /// </summary>
        public List<AppSetting> Items
        {
            get { return _items; }
            set { _items = value; }
        }
        /// <summary>
        /// Retrieve a value
        /// </summary>
        /// <param name="index">the index</param>
        /// <returns>the setting value</returns>
        public String this[int index]
        {
            get { return _items[index].Value; }
        }

        /// <summary>
        /// A indexer
        /// </summary>
        /// <param name="key">A key</param>
        /// <returns>a setting value</returns>
        public String this[String key]
        {
            get
            {
                // A missing key yields an empty string rather than null, so callers cannot tell a
                // missing key from an empty value.
                var value = "";
                foreach (var item in _items)
                    if (item.Key.Equals(key, StringComparison.InvariantCultureIgnoreCase))
                    {
                        value = item.Value;
                        break;
                    }
                return value;
            }
        }

        /// <summary>
        /// Changing a subitem of a item
        /// </summary>
        /// <param name="appSetting"></param>
        /// <param name="sub"></param>
        public void SetSubAt(AppSetting appSetting,AppSetting sub)
        {
            if (appSetting != null && sub!=null)
            {
                // Get searches children by default, so appSetting.Key may resolve to a child
                // rather than a top-level item.
                var setting = Get(appSetting.Key);
                if (setting == null)
                {
                    // When the parent key is not found, sub is attached to the passed-in object
                    // only; nothing is added to _items.
                    appSetting.Children.Add(sub);   
                }else
                {
                    // Every matching child is updated, not just the first; if no child matches,
                    // sub is not added.
                    foreach (var item in setting.Children)
                        if(item.Key.Equals(sub.Key, StringComparison.InvariantCultureIgnoreCase))
                        {
                            item.Value = sub.Value;
                            item.Children.Clear();
                            item.Children.AddRange(sub.Children);
                        }
                }
            }
        }
        /// <summary>
        /// Changing or adding a <see cref="AppSetting"/> object 
        /// </summary>
        /// <param name="appSetting">application setting object</param>
        /// <param name="searchSubItem">searching subitems</param>
        public void Set(AppSetting appSetting,bool searchSubItem=true)
        {
            if (appSetting != null)
            {
                // With searchSubItem true, a child with the same key is updated in place instead
                // of adding a new top-level item.
                var setting = Get(appSetting.Key,searchSubItem);
                if (setting == null)
                {
                    _items.Add(appSetting);
                }else
                {
                    setting.Value = appSetting.Value;
                    // Children are replaced, not merged: the old list is emptied first, then the
                    // new children are copied in.
                    setting.Children.Clear();
                    setting.Children.AddRange(appSetting.Children);
                }
            }
        }
        /// <summary>
        /// Changing or adding a <see cref="AppSetting"/> object 
        /// </summary>
        /// <param name="key">the key</param>
        /// <param name="value">the value</param>
        /// <param name="searchSubItem">searching subitems</param>
        public void Set(String key,String value,bool searchSubItem=true)
        {
            var setting = Get(key,searchSubItem);
            if (setting == null)
            {
                // A null key reaches Get first, where Equals(null) returns false for every item,
                // so a setting with a null key is appended.
                _items.Add(new AppSetting(key, value));
            }else
            {
                setting.Value = value;  
            }
        }
        /// <summary>
        /// Retrieve a the <see cref="AppSetting"/> instance
        /// </summary>
        /// <param name="index">the index</param>
        /// <returns>the <see cref="AppSetting"/> instance</returns>
        public AppSetting Get(Int32 index)
        {
            // Out-of-range indexes return null, unlike the int indexer, which throws.
            if (index > -1 && index < _items.Count) return _items[index];
            return null;
        }
        /// <summary>
        /// Retrieve a the <see cref="AppSetting"/> instance
        /// </summary>
        /// <param name="key">the key</param>
        /// <param name="searchSubItem">searching subitems</param>
        /// <returns>the <see cref="AppSetting"/> instance</returns>
        public AppSetting Get(String key,bool searchSubItem=true)
        {
            AppSetting appSetting=null;

            // The loop has no break, so when several top-level keys match ignoring case, the last
            // one wins; top-level matches always take precedence over children.
            bool find = false;
            foreach(var item in _items) 
               if(item.Key.Equals(key,StringComparison.InvariantCultureIgnoreCase))
               {
                   appSetting = item;
                   find = true;
               }
            if (!find&&searchSubItem)
            {
                // Only one level of children is searched, and again the last matching child across
                // all items is returned.
                foreach (var item in _items)
                    foreach(var sub in item.Children)
                        if (sub.Key.Equals(key, StringComparison.InvariantCultureIgnoreCase))
                        {
                            appSetting = sub;
                        }
            }
            return appSetting;
        }
        /// <summary>
        /// Retrieve a all of keys
        /// </summary>
        public List<String> AllKeys
        {
            get
            {
                var keys = new List<String>();

                foreach(var appSetting in _items)
                {
                    // Children follow their parent, and duplicate keys are not collapsed.
                    keys.Add(appSetting.Key);
                    foreach (var item in appSetting.Children)
                        keys.Add(item.Key);
                }

                return keys;
            }

        }


        #region Члены IEnumerable<AppSetting>

        /// <summary>
        /// Порт интерфейса IEnumerable
        /// </summary>
        /// <returns></returns>
        public IEnumerator<AppSetting> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion Члены IEnumerable<AppSetting>
        /// <summary>
        /// Adding a appSetting
        /// </summary>
        /// <param name="appSetting"></param>
        public void Add(AppSetting appSetting)
        {
            if (appSetting != null)
            {
                bool find = false;
                // Only top-level items are checked, and only Value is updated; the existing item's
                // children are kept.
                foreach (var item in _items)
                    if (item.Key.Equals(appSetting.Key, StringComparison.InvariantCultureIgnoreCase))
                    {
                        item.Value = appSetting.Value;
                        find = true;
                        break;
                    }
                    if(!find) _items.Add(appSetting);
            }
        }
        /// <summary>
        /// Removing a appSetting
        /// </summary>
        /// <param name="key">the value</param>
        public void Remove(String key)
        {
            // Removes every top-level item matching ignoring case; children with this key are left
            // untouched.
            _items.RemoveAll(item => item.Key.Equals(key, StringComparison.InvariantCultureIgnoreCase));
        }
        /// <summary>
        /// Retrieve a count of items
        /// </summary>
        public Int32 Count
        {
            get{ return _items.Count; }
        }
    }
}
