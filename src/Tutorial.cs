/*
 * Holds an ordered list of tutorial steps and a cursor into it. ResetValues returns to the first
 * step. NextStep advances, but on the last step it stays put, logs a warning, and returns that
 * step again.
 */
using UnityEngine;
using CyleBex;

[CreateAssetMenu(fileName = "Tutorial", menuName = "Data/Tutorial/Tutorial")]
public class Tutorial : ScriptableObject
{
    [Tooltip("The steps in the tutorial")]
    [SerializeField]
    TutorialStep[] steps;
    int currentStepIndex;

    public TutorialStep[] Steps
    {
        get
        {
            return steps;
        }
    }
    public TutorialStep CurrentStep
    {
        get
        {
            // Needs a non-empty steps array.
            return steps[currentStepIndex];
        }
    }
    /// <summary>
    /// Returns null on the last step and never moves the cursor.
    /// </summary>
    public TutorialStep PeekNextStep
    {
        get
        {
            if(HasNextStep)
            {
                return steps[currentStepIndex + 1];
            }
            else
            {
                return null;
            }
        }
    }
    public bool HasNextStep
    {
        get
        {
            return currentStepIndex + 1 < steps.Length;
        }
    }

    public void ResetValues()
    {
        currentStepIndex = 0;
    }

    public TutorialStep NextStep()
    {
        if(HasNextStep)
        {
            currentStepIndex++;
        }
        else
        {
            Debug.LogWarning("[Tutorial](NextStep) Attempt to go to next step, but there is none.");
        }
        return CurrentStep;
    }
}
