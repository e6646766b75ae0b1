/*
 * Defines the bit-flag set of build target groups that Directive.targets holds. Its load, save,
 * lookup and toggle methods return null or an empty string, or do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CustomDefineManagement2
{
    public class CustomDefineController
    {
        #region <<---- Public Methods ---->>

        /// <summary>
        /// Each member takes its own bit, from Standalone = 1 up to tvOS = 2048, so several targets
        /// combine into one value with |.
        /// </summary>
        [System.Flags]
        public enum cdmBuildTargetGroup
        {
            Standalone = 1 << 0,
            iOS = 1 << 1,
            Android = 1 << 2,
            WebGL = 1 << 3,
            Metro = 1 << 4,
            Tizen = 1 << 5,
            PSP2 = 1 << 6,
            PS4 = 1 << 7,
            XboxOne = 1 << 8,
            N3DS = 1 << 9,
            WiiU = 1 << 10,
            tvOS = 1 << 11
        }

        public static List<Directive> LoadDirectives() {
			return null;
		}

        public static void SaveDirectives(List<Directive> directives) {
			
		}

		static void SaveDirectivesToDataFile(List<Directive> directives) {
			
		}

        // directive functions

		public static Directive GetDirective(string directiveName) {
			return null;
		}

		public static void EnableDirective(string directiveName) {
			
		}

		public static void DisableDirective(string directiveName) {
			
		}

		#endregion




		#region <<---- Private Methods ---->>

		static List<Directive> GetDirectivesFromXmlFile() {
            return null;
		}

        static void SaveDataToXmlFile(List<Directive> directives) {
	
		}

        // file getters
        static string GetXmlAssetPath() {
            return string.Empty;
        }
		#endregion
	}
}
