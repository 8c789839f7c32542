// Stand-in for Prime31: logs an object, or each item of a list.
using System.Collections;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            IEnumerable items = obj as IEnumerable;
            if (items == null || obj is string)
            {
                Debug.Log(obj);
                return;
            }
            System.Text.StringBuilder text = new System.Text.StringBuilder("[");
            foreach (object item in items)
            {
                if (text.Length > 1) text.Append(", ");
                text.Append(item);
            }
            Debug.Log(text.Append("]").ToString());
        }
    }
}
