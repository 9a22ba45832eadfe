using UnityEngine;
//================================ switch between patrol or patrol and attack script ======================== //
public class PatrolAndAIswitch : MonoBehaviour
{
public NavMeshAgent myAgent;
public float dist;
public GameObject player;
public float switchingScriptDist=30;
public GameObject myFlash;

public void Start ()
{
myAgent=(NavMeshAgent)gameObject.GetComponent(typeof(NavMeshAgent));
}

public void Update ()
{
	      
// Within switchingScriptDist, 30 by default, patrol is swapped for RobotAI once the first raycast
// hit has a root named "soldier3rdPerson" or "Player". Beyond that range only patrol is
// re-enabled.
if(Vector3.Distance(player.transform.position,transform.position)<switchingScriptDist)
{
RaycastHit hit;
// The ray starts 0.5 above the pivot and runs parallel to the pivot-to-player line.
if(Physics.Raycast(transform.position+new Vector3(0,0.5f,0),player.transform.position-transform.position,out hit))
{
Vector3 incomingVec=hit.point-transform.position;
Vector3 reflectVec=Vector3.Reflect(incomingVec,hit.normal);
if(hit.collider.gameObject.transform.root.gameObject.name=="soldier3rdPerson" || hit.collider.gameObject.transform.root.gameObject.name=="Player")
{
((EnemyPatrolAI)gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled=false;
((RobotAI)gameObject.GetComponent(typeof(RobotAI))).enabled=true;
}
}
}
else 
{
((EnemyPatrolAI)gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled=true;
}

if(health.ai<=0)
{
// myFlash may be unassigned, so it is checked first.
if(myFlash)
myFlash.SetActive(false);

}

}
}
