using UnityEngine;

/// <summary>
/// Makes workers and trolls from PrefabManager's prefabs, standing on the Shack's vertex.
/// </summary>
public class WorkerCreator {

    public Worker CreateWorker(WORKER_TYPE type) {
        Transform prefab = type == WORKER_TYPE.TROLL ? ObjectManager.Prefabs.troll : ObjectManager.Prefabs.worker;
        Worker worker = ((Transform)Object.Instantiate(prefab)).GetComponent<Worker>();
        worker.Walker.ActualVertex = ObjectManager.Shack.vertex;
        worker.transform.position = ObjectManager.Shack.vertex.transform.position;
        return worker;
    }

    public void DisposeWorker(Worker worker) {
        Object.Destroy(worker.gameObject);
    }
}
