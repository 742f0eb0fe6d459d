/*
 * Attribute for fields that keeps the tooltip text it was constructed with.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public class SingleLineAttribute : PropertyAttribute
    {
        public string Tooltip { get; private set; }

        public SingleLineAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }
    }
}
