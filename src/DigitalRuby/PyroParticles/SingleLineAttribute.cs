/*
 * A Unity property attribute that holds a tooltip string. The string is set once at construction
 * and is read-only afterward.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public class SingleLineAttribute : PropertyAttribute
    {
        public SingleLineAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }

        public string Tooltip { get; private set; }
    }
}
