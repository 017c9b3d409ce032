/*
 * Holds an ordered, serializable collection of AnalysisInput objects, tagged with an analyser type
 * string. The typed members forward to CollectionBase's inner List, so index, duplicate and
 * equality behaviour follow that list's rules.
 */
using System;
using System.Collections;

namespace lornelix.Plugins.Analysis
{
    [Serializable()]
    public class AnalysisInputList : CollectionBase
    {
        /// <summary>
        /// Starts empty so that a list made with the parameterless constructor still has a non-null
        /// type string.
        /// </summary>
        private string _sAnalyserType = string.Empty;

        public AnalysisInputList(string analyserType)
        {
            _sAnalyserType = analyserType;
        }

        public AnalysisInputList()
        {
            
        }

        public string sAnalyserType
        {
            get { return _sAnalyserType; }
            set { _sAnalyserType = value; }
        }

        /// <summary>
        /// The getter casts on read, so an item of another type added through the untyped IList
        /// view would throw InvalidCastException here.
        /// </summary>
        public AnalysisInput this[int i]
        {
            get { return (AnalysisInput)this.List[i]; }
            set { this.List[i] = value; }
        }

        /// <summary>
        /// Returns the index where the item was stored, for example 0 for the first add. Duplicates
        /// are accepted.
        /// </summary>
        public int Add(AnalysisInput ai)
        {
            return this.List.Add(ai);
        }

        public void Insert(int i, AnalysisInput ai)
        {
            this.List.Insert(i, ai);
        }

        /// <summary>
        /// Removes the first item that matches by Equals. Throws ArgumentException when the item is
        /// absent.
        /// </summary>
        public void Remove(AnalysisInput ai)
        {
            this.List.Remove(ai);
        }

        public bool Contains(AnalysisInput ai)
        {
            return this.List.Contains(ai);
        }

        public int IndexOf(AnalysisInput ai)
        {
            return this.List.IndexOf(ai);
        }

        /// <summary>
        /// Copies into the array starting at index i, so the array needs room for Count items from
        /// that position.
        /// </summary>
        public void CopyTo(AnalysisInput[] ai, int i)
        {
            this.List.CopyTo(ai, i);
        }
    }
}
