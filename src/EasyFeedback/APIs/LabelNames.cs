/*
 * Serializable struct holding one label name for each of eight colours.
 */
using System;

namespace EasyFeedback.APIs
{
    [Serializable]
    public struct LabelNames
    {
        public string green;
        public string yellow;
        public string orange;
        public string red;
        public string purple;
        public string blue;
        public string sky;
        public string lime;
    }
}
