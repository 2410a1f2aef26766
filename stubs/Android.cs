// Stand-in for an Android device reached through Unity's AndroidJavaClass and AndroidJavaObject:
// its activity's package manager finds a launch intent only for a package installed on it, and none
// is installed until the host or a test adds one to AndroidDevice.installedPackages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static readonly HashSet<string> installedPackages = new HashSet<string>();
    }

    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject() : throw new Exception("no static field " + fieldName);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager":
                    return (T)(object)new AndroidJavaObject();
                case "getLaunchIntentForPackage":
                    return (T)(object)(AndroidDevice.installedPackages.Contains((string)args[0]) ? new AndroidJavaObject() : null);
                default:
                    throw new Exception("no method " + methodName);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
