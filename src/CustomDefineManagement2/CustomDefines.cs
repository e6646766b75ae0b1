/*
 * Describes one scripting define directive: its target platforms as bit flags, a sort key and an
 * on/off state. It also adds extension methods that give a target group's icon name and test flags
 * on any enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using System.Xml.Serialization;

namespace CustomDefineManagement2
{
    /// <summary>
	/// A Serializable class that holds directive informations. CustomDefineController manages a List of this class elements to set Directive States
	/// </summary>
    [System.Serializable]
    public class Directive
    {
        /// <summary>
        /// The literal name of the directive
        /// </summary>
        [SerializeField]
        public string name;
        /// <summary>
        /// The target groups to which the directive will be set.
        /// </summary>
        [SerializeField]
		public CustomDefineController.cdmBuildTargetGroup targets;
        /// <summary>
        /// A simple way of custom sorting this directive in the list
        /// </summary>
        [SerializeField]
        public int sortOrder;
        /// <summary>
        /// The state of the Directive, is set to true or false to its groups
        /// </summary>
        [SerializeField]
        public bool enabled = true;

        /// <summary>
        /// A serialized Directive
        /// </summary>
        public override string ToString()
        {
            // With the flags enum, Standalone|Android prints as "Standalone, Android", so DEBUG on
            // both targets reads "DEBUG : Standalone, Android".
            return string.Format("{0} : {1}", name, targets.ToString());
        }
    }

    public static class BuildTargetGroupExtensions
    {
        public static string ToIconName(this CustomDefineController.cdmBuildTargetGroup tg)
        {
            // Only iOS is renamed, to iPhone. Any other value, including a combination of flags,
            // falls through to its enum name.
            switch (tg)
            {
                default:
                    return tg.ToString();
                case CustomDefineController.cdmBuildTargetGroup.iOS:
                    return "iPhone";
            }
        }

        public static bool HasFlag(this Enum variable, Enum value)
        {
            // check if from the same type.
            if (variable.GetType() != value.GetType())
            {
                throw new ArgumentException("The checked flag is not from the same type as the checked variable.");
            }

            ulong valueBits = Convert.ToUInt64(value);
            ulong variableBits = Convert.ToUInt64(variable);

            // True when every bit of value is set in variable. Standalone|Android is 5 and Android
            // is 4, so 5 & 4 == 4 gives true. A zero value always gives true.
            return (variableBits & valueBits) == valueBits;
        }
    }
}
