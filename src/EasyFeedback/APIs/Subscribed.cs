/*
 * Serializable struct wrapping a single boolean in its _value field.
 */
using System;

namespace EasyFeedback.APIs
{
    [Serializable]
    public struct Subscribed
    {
        public bool _value;
    }
}
