using UnityEngine;

namespace Moments
{
    // Attribute used to make a float or int variable in a script be clamped
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// Stored as a float so that both int and float fields can use this bound.
        /// </summary>
        public readonly float min;
        public MinAttribute(float min)
       { 
           this.min = min; 
       }
    }
}
