using System.Collections.Generic;
using CustomDefineManagement2;


namespace CustomDefineManagement2 {
    /// <summary>
    /// A Serializable class that holds the managed Custom define directives
    /// </summary>
    [System.Serializable]
    public class CustomDefineManagerData {
        /// <summary>
        /// A List of Directive, eachone represents a Directive in the Custom Define Manager
        /// </summary>
        public List<Directive> directives = new List<Directive>();
    }
}
