using UnityEngine;
//================================ walk the patrol points in a loop ======================== //
public class EnemyPatrolAI : MonoBehaviour
{
public Transform[] patrolPoints;
int currentPoint;

public void Update ()
{
NavMeshAgent myAgent=(NavMeshAgent)gameObject.GetComponent(typeof(NavMeshAgent));
// A point counts as reached within the agent's stopping distance; then the next one is taken.
if(Vector3.Distance(patrolPoints[currentPoint].position,transform.position)<=myAgent.stoppingDistance)
currentPoint=(currentPoint+1)%patrolPoints.Length;
myAgent.destination=patrolPoints[currentPoint].position;
// RobotAI may have stopped the agent.
myAgent.Resume();
}
}
