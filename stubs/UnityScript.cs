// Stand-in for UnityScript's runtime library (UnityScript.Lang): the one builtin the scripts call.
using System;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The whole part of the value.</summary>
        public static int parseInt(float value) => (int)Math.Truncate(value);
    }
}
