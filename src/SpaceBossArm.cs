/*
 * Moves one boss arm between its placed pose and retractedPosition and drives its claw. Awake
 * records the pose set in the scene as the extended target, so the arm must be placed extended.
 * Extend and Retract start a timed move and tell the claw to grab or finish; Hide and Show jump
 * straight to the end pose without the claw. The owner polls IsIdle and IsVisible to learn when a
 * move has ended.
 */
using UnityEngine;

public class SpaceBossArm : MonoBehaviour
{
    enum State
    {
        retracted, retracting, extended, extending
    }

    //the speed at which the arm extends/retracts
    public float extendSpeed;
    public float retractSpeed;

    //The ball at the end which emulators the grapping motion by rotating both halfes of the claw a bit
    public SpaceBossClaw claw;

    //The current position and rotation at which the arm is extended
    private Vector3 defaultPosition;
    private Quaternion defaultRotation;

    //The retracted position
    public Vector3 retractedPosition;

    //the current state of the arm
    private State state = State.retracted;

    void Awake()
    {
        defaultPosition = transform.localPosition;
        defaultRotation = transform.localRotation;

    }

    void Update()
    {
        // Nothing moves while App.IsRunning() is false.
        if(!App.IsRunning())
        {
            return;
        }

        switch (state)
        {
            case State.retracted:
                break;
             //gets retracted until its at the retracted position
            case State.retracting:
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractedPosition, Time.deltaTime * retractSpeed);
                if (transform.localPosition == retractedPosition)
                {
                    // The rotation is reset once the arm is fully back, so any rotation picked up
                    // while it was out is dropped before the next extend.
                    state = State.retracted;
                    //resets its rotation at the same time so it doesnt keep rotating while its being hidden
                    transform.localRotation = defaultRotation;
                }
                break;
            case State.extended:
                break;
            //extends until its at the extended position
            case State.extending:
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, defaultPosition, Time.deltaTime * extendSpeed);
                if (transform.localPosition == defaultPosition)
                {
                    state = State.extended;
                }
                break;
            default:
                break;
        }
    }

    //Starts the status-circle which invokes other methods
    public void Retract()
    {
        // The claw is told to finish as the arm starts back; the claw logs a warning and ignores
        // this if it is already idle.
        state = State.retracting;
        claw.FinishGrabbing();
    }

    //Starts the status-circle which invokes other methods
    public void Extend()
    {
        state = State.extending;
        claw.StartGrabbing();
    }

    //Retracts the arm instantly without animation
    public void Hide()
    {
        transform.localPosition = retractedPosition;
        state = State.retracted;
    }

    //Extends the arm instantly without animation
    public void Show()
    {
        transform.localPosition = defaultPosition;
        state = State.extended;
    }

    //checks if arm is working
    public bool IsIdle()
    {
        // True when the arm is not moving, at either end.
        return state == State.retracted || state == State.extended;
    }

    //checks if arm is visible
    public bool IsVisible()
    {
        // Anything except fully retracted counts as visible, including an arm that is retracting.
        return !(state == State.retracted);
    }
}
