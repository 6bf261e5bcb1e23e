// Stand-in for EasyFeedback (feedback board API): the board, label and list records; the server is never reached.
using System;

namespace EasyFeedback.APIs
{
    [Serializable]
    public class Board
    {
    }

    [Serializable]
    public class Label
    {
    }

    [Serializable]
    public class List
    {
    }
}
