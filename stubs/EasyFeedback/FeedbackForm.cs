// Stand-in for EasyFeedback (bug-report form): opening it prints and raises OnFormOpened; nothing is sent.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EasyFeedback
{
    public class FeedbackForm : MonoBehaviour
    {
        public Text VersionText;
        public UnityEvent OnFormOpened = new UnityEvent();

        public void Show()
        {
            Console.WriteLine("[Feedback] form opened");
            OnFormOpened.Invoke();
        }
    }
}
