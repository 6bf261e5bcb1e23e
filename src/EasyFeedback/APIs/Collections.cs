/*
 * Three serializable structs, each wrapping one array: of boards, of labels or of lists.
 */
using System;

namespace EasyFeedback.APIs
{
    [Serializable]
    public struct BoardCollection
    {
        public Board[] boards;
    }

    [Serializable]
    public struct LabelCollection
    {
        public Label[] labels;
    }

    [Serializable]
    public struct ListCollection
    {
        public List[] lists;
    }
}
