using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MovimentoNPC : MonoBehaviour
{
    private NavMeshAgent navMeshAgent;
    private NavMeshPath path;
    private bool inCoroutine;
    private Vector3 target;
    private bool validPath;
    // Start is called before the first frame update
    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        path = new NavMeshPath();
    }

    // Update is called once per frame
    void Update()
    {
        if (!inCoroutine)
        {
            // inCoroutine keeps a single Wander running; Update starts a new one once it ends.
            StartCoroutine(Wander());
        }
    }

    Vector3 getNewRandomPosition()
    {
        // Integer overloads: x is a whole number from -23 to 77 and z from -3 to 89.
        float x = Random.Range(-23, 78);
        float z = Random.Range(-3, 90);
        return new Vector3(x, 0, z);
    }


    IEnumerator Wander()
    {
        inCoroutine = true;

        GetNewPath();

        // Calculate whether the newly generated path is valid
        validPath = navMeshAgent.CalculatePath(target, path);

        // Keep calculating path until we get a valid path
        while (!validPath)
        {
            yield return new WaitForSeconds(0.01f);

            GetNewPath();

            validPath = navMeshAgent.CalculatePath(target, path);
        }

        // NPC is already set to go to the new path if path found
        // wait until NPC has reached the target position
        while (Mathf.Round(transform.position.x) != target.x && Mathf.Round(transform.position.z) != target.z)
        {
            yield return new WaitForSeconds(0.01f);
        }

        inCoroutine = false;

        // Coroutine will end (& will immediately restart since Update will run)
    }

    void GetNewPath()
    {
        target = getNewRandomPosition();
        navMeshAgent.SetDestination(target);
    }
}
