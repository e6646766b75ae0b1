/*
 * Defines the bit-flag set of build target groups that Directive.targets holds, and keeps the
 * directives in an XML file (CustomDefineManagerData through XmlSerializer) under
 * Application.dataPath, where they are loaded, saved, looked up and switched on or off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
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
			return GetDirectivesFromXmlFile();
		}

        public static void SaveDirectives(List<Directive> directives) {
			SaveDirectivesToDataFile(directives);
		}

		static void SaveDirectivesToDataFile(List<Directive> directives) {
			SaveDataToXmlFile(directives);
		}

        // directive functions

		public static Directive GetDirective(string directiveName) {
			return LoadDirectives().Find(d => d.name == directiveName);
		}

		public static void EnableDirective(string directiveName) {
			SetDirectiveState(directiveName, true);
		}

		public static void DisableDirective(string directiveName) {
			SetDirectiveState(directiveName, false);
		}

		#endregion




		#region <<---- Private Methods ---->>

		static void SetDirectiveState(string directiveName, bool state) {
			List<Directive> directives = LoadDirectives();
			Directive directive = directives.Find(d => d.name == directiveName);
			if (directive == null) return;
			directive.enabled = state;
			SaveDirectives(directives);
		}

		static List<Directive> GetDirectivesFromXmlFile() {
            if (!File.Exists(GetXmlAssetPath())) return new List<Directive>();
            using (FileStream stream = File.OpenRead(GetXmlAssetPath()))
                return ((CustomDefineManagerData)new XmlSerializer(typeof(CustomDefineManagerData)).Deserialize(stream)).directives;
		}

        static void SaveDataToXmlFile(List<Directive> directives) {
            Directory.CreateDirectory(Path.GetDirectoryName(GetXmlAssetPath()));
            using (FileStream stream = File.Create(GetXmlAssetPath()))
                new XmlSerializer(typeof(CustomDefineManagerData)).Serialize(stream, new CustomDefineManagerData { directives = directives });
		}

        // file getters
        static string GetXmlAssetPath() {
            return Path.Combine(Application.dataPath, "CustomDefineManagement2", "CustomDefineManagerData.xml");
        }
		#endregion
	}
}
