using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class EnMovement : MonoBehaviour
{
    public float turnSmoothing = 15.0f;       // Damping for turning.
    public float speedDampTime = 0.1f;        // Damping for speed.
    public float slowingSpeed = 0.175f;       // Speed when slowing down to destination.
    public float turnSpeedThreshold = 0.5f;   // Speed where the AI will no longer turn.
    public float inputHoldDelay = 0.5f;       // Time it waits before coming out of animation after stopping
    public Animator animator;                 // Reference to the Animator component.
    public NavMeshAgent agent;                // Reference to the NavMeshAgent component.

    public const string startingPositionKey = "starting position";

    /// <summary>
    /// Example: with stoppingDistance 1, the agent stops at 0.1 remaining and slows between 0.1 and
    /// 1.
    /// </summary>
    const float stopDistanceProportion = 0.1f;      // Proportion of the NavMeshAgent.stopDistance that'll be used as a threshold to stop.
    const float navMeshSampleDistance = 4f;         // Used to check if a random point is on NavMesh.

    private readonly int hashSpeedPara = Animator.StringToHash("Speed");
    private readonly int hashLocomotionTag = Animator.StringToHash("Locomotion");

    private Vector3 destinationPosition;            // The destination point in world coordinates.
    private bool handleInput = true;                // Whether input should be handled.
    private WaitForSeconds inputHoldWait;           // Instruction to wait for a period determined by inputHoldDelay.


    /// <summary>
    /// The wait object is built once here, so later changes to inputHoldDelay have no effect.
    /// </summary>
    void Start()
    {
        // The agent does not rotate the character itself.
        agent.updateRotation = false;

        // Create a wait for seconds to save some time during inputHold.
        inputHoldWait = new WaitForSeconds(inputHoldDelay);

        // Set the destinationPosition as the current position to begin with.
        destinationPosition = transform.position;
    }


    /// <summary>
    /// Because this method exists, the Animator does not apply root motion itself. The animation
    /// drives the agent instead: 0.05 units in 0.02 s gives 2.5 units/s.
    /// </summary>
    void OnAnimatorMove()
    {
        // We're using the velocity to give the nav mesh agent the lead on
        // positional movement.
        agent.velocity = animator.deltaPosition / Time.deltaTime;
    }


    /// <summary>
    /// The stop check runs before the slowing check, and Stopping forces speed to 0 before it
    /// reaches the animator.
    /// </summary>
    void Update()
    {
        // If the agent is yet to calculate a path...
        if (agent.pathPending)
            // ... the player shouldn't be able to click anywhere.
            return;

        // The speed the agent is or should be going.
        float speed = agent.desiredVelocity.magnitude;

        // If the agent is within the stopping distance...
        if (agent.remainingDistance <= agent.stoppingDistance * stopDistanceProportion)
            // ... stop.
            Stopping(out speed);

        // Otherwise, if the agent won't reach the destination this frame.
        else if (agent.remainingDistance <= agent.stoppingDistance)
            Slowing(speed, agent.remainingDistance);

        // Otherwise, if the agent is going faster than the speed at which it should turn...
        else if (speed > turnSpeedThreshold)
            // ... make the player face the way it's going.
            Moving();

        // The animator parameter should be set to the speed at which the agent is or should be going.
        animator.SetFloat(hashSpeedPara, speed, speedDampTime, Time.deltaTime);
    }


    void Stopping(out float speed)
    {
        // Stop the agent and set its speed to zero.
        agent.Stop();
        // This snaps onto the destination, a jump of up to 10% of stoppingDistance.
        transform.position = destinationPosition;
        speed = 0f;
    }


    /// <summary>
    /// After agent.Stop, the agent stays halted until the next ground click calls Resume.
    /// </summary>
    void Slowing(float speed, float distanceToDestination)
    {
        // Stop the agent.
        agent.Stop();

        // This is a number between 0 and 1 where 0 is when the agent is on top of it's destination and 1 is
        // when it's at stopping distance.
        float proportionalDistance = distanceToDestination / agent.stoppingDistance;
    }


    /// <summary>
    /// Called only when speed exceeds turnSpeedThreshold, so desiredVelocity is non-zero for
    /// LookRotation. At 60 fps the factor is 15 * 0.0167 = 0.25 of the remaining turn per frame.
    /// </summary>
    void Moving()
    {
        // The rotation to look in the way it's going.
        Quaternion rotation = Quaternion.LookRotation(agent.desiredVelocity);

        // The lerp is from the charactere's rotation to the desired rotation by a proportion
        // determined by the the dampening and how long it's been since the last frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, turnSmoothing * Time.deltaTime);
    }


    public void OnGroundClick(BaseEventData data)
    {
        // handleInput is cleared only while WaitForInteraction runs.
        if (!handleInput)
            return;

        // The event must come from a pointer, or this cast throws.
        PointerEventData pData = (PointerEventData) data;

        // A click within 4 units of the NavMesh snaps onto it. Otherwise the raw hit point is used
        // as the destination.
        NavMeshHit hit;

        // If a mesh nearby...
        if (NavMesh.SamplePosition(pData.pointerCurrentRaycast.worldPosition, out hit, navMeshSampleDistance, NavMesh.AllAreas))
            // set the destinationPosition to hit the position.
            destinationPosition = hit.position;
        // Otherwise set destinationPositionto be the raycast hit point.
        else destinationPosition = pData.pointerCurrentRaycast.worldPosition;
        // Set the destination and tell the AI to resume travel.
        agent.SetDestination (destinationPosition);
        agent.Resume();

    }


    /// <summary>
    /// Input stays blocked for inputHoldDelay, then until layer 0 is in a state tagged Locomotion.
    /// </summary>
    IEnumerator WaitForInteraction()
    {
        // Ensure input isn't accepted.
        handleInput = false;

        // Wait until the waiting period has elapsed.
        yield return inputHoldWait;

        // At the end of frame, if the current state is not a locomotion state, wait until it is.
        while (animator.GetCurrentAnimatorStateInfo(0).tagHash != hashLocomotionTag)
            yield return null;

        // Accept input again.
        handleInput = true;
    }
}
