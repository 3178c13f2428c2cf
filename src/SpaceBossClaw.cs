/*
 * Animates the two halves of an arm's claw. StartGrabbing begins a loop that swings both halves
 * toward their open angles and back to their start angles, until FinishGrabbing sends them home
 * and to idle. Start converts the open Euler angles to quaternions and records each half's start
 * rotation as the closed pose. Each step turns at a per-second speed and switches as soon as
 * either half arrives, so a half with farther to go can turn back before reaching its target.
 */
using UnityEngine;

public class SpaceBossClaw : MonoBehaviour
{
    enum State
    {
        idle, opening, closing, finishing
    }

    //the two fradgments of the claw, in this case just part of a sphere, that get tweaked a bit
    public Transform upperHalf;
    public Transform lowerHalf;

    //The points at which the claw rotates along on the outside to emulate grapping
    public Vector3 upperOpenRotation;
    public Vector3 lowerOpenRotation;

    //Speed at which the claw opens and closes
    public float openSpeed;
    public float closeSpeed;

    private Quaternion upperDefaultRotation;
    private Quaternion lowerDefaultRotation;

    private Quaternion upperOpenRotationQ;
    private Quaternion lowerOpenRotationQ;

    private State state = State.idle;

    void Start()
    {
        // The Euler values are read only here, so changing them while playing has no effect.
        upperOpenRotationQ = Quaternion.Euler(upperOpenRotation);
        lowerOpenRotationQ = Quaternion.Euler(lowerOpenRotation);
        upperDefaultRotation = upperHalf.transform.localRotation;
        lowerDefaultRotation = lowerHalf.transform.localRotation;
    }

    void Update()
    {
        if(!App.IsRunning())
        {
            return;
        }

        switch (state)
        {
            case State.idle:
                break;
            //halfes rotate until one of them is at the open-position
            case State.opening:
                upperHalf.transform.localRotation = Quaternion.RotateTowards(upperHalf.transform.localRotation, upperOpenRotationQ, Time.deltaTime * openSpeed);
                lowerHalf.transform.localRotation = Quaternion.RotateTowards(lowerHalf.transform.localRotation, lowerOpenRotationQ, Time.deltaTime * openSpeed);
                // Whichever half reaches its open angle first flips the loop to closing.
                if (upperHalf.transform.localRotation == upperOpenRotationQ || lowerHalf.transform.localRotation == lowerOpenRotationQ)
                {
                    state = State.closing;
                }
                break;
             //goes back to the default position
            case State.closing:
                // Returns to the start pose and then opens again; this repeats until
                // FinishGrabbing.
                upperHalf.transform.localRotation = Quaternion.RotateTowards(upperHalf.transform.localRotation, upperDefaultRotation, Time.deltaTime * closeSpeed);
                lowerHalf.transform.localRotation = Quaternion.RotateTowards(lowerHalf.transform.localRotation, lowerDefaultRotation, Time.deltaTime * closeSpeed);
                if (upperHalf.transform.localRotation == upperDefaultRotation || lowerHalf.transform.localRotation == lowerDefaultRotation)
                {
                    state = State.opening;
                }
                break;
            //moves the model back towards the default position
            case State.finishing:
                // Same motion as closing, but it ends in idle once both halves are home, which lets
                // StartGrabbing run again.
                upperHalf.transform.localRotation = Quaternion.RotateTowards(upperHalf.transform.localRotation, upperDefaultRotation, Time.deltaTime * closeSpeed);
                lowerHalf.transform.localRotation = Quaternion.RotateTowards(lowerHalf.transform.localRotation, lowerDefaultRotation, Time.deltaTime * closeSpeed);
                if (upperHalf.transform.localRotation == upperDefaultRotation && lowerHalf.transform.localRotation == lowerDefaultRotation)
                {
                    state = State.idle;
                }
                break;
            default:
                break;
        }
    }

    //Starts the status-circle
    public void StartGrabbing()
    {
        // Only an idle claw starts. A call made while the claw is still finishing from the last
        // grab is dropped with a warning, so that grab shows no claw motion.
        if (state != State.idle)
        {
            Debug.LogWarning("Claw.StartGrabbing called while claw not idle!");
            return;
        }
        state = State.opening;
    }

    //Finish the state-circle at the idle state
    public void FinishGrabbing()
    {
        // Any state other than idle, including opening, closing or finishing, is sent to
        // finishing.
        if (state == State.idle)
        {
            Debug.LogWarning("Claw.FinishGrabbing called while claw idle!");
            return;
        }
        state = State.finishing;
    }

}
