using System.Reflection;
using UnityEngine;

namespace SolvoTix
{
    // A config asset loaded once from Resources at the path of the class's [CAssetPath].
    public abstract class CScriptableSingleton<T> : ScriptableObject where T : CScriptableSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    string path = typeof(T).GetCustomAttribute<CAssetPathAttribute>(true).Path;
                    instance = Resources.Load<T>(path);
                    if (instance == null) CDebug.LogError("CScriptableSingleton: no asset " + typeof(T).Name + " at Resources/" + path);
                }
                return instance;
            }
        }
    }

    // Base of the tables imported from spreadsheets (the table class declares its rows).
    public abstract class CSheetTable<TRow> : ScriptableObject { }
}
