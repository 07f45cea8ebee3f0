/*
 * Tests for the worker request flow build a level with Scene.BuildLevel and check how tapped
 * resource items take their costs, how workers are chosen and sent along the vertex graph, and
 * when rewards are paid. Harvest adds the parameter that sets how long the default HARVEST_EASY
 * action takes, which is the action type every Item gets. Tests advance time with Play and then
 * check that items are gone (by Unity's null comparison), resource counts, worker state and
 * counted notifications.
 */
using UnityEngine;
using Xunit;

public class RequestTests : Scene {

    /// <summary>
    /// The param sits on the ObjectManager's object, where the WorkerActionCreator looks up action
    /// times; TimeToPerform is the harvest length used in each test.
    /// </summary>
    private WorkerActionParam Harvest(ObjectManager objects, float time) {
        WorkerActionParam param = objects.gameObject.AddComponent<WorkerActionParam>();
        param.Type = WORKER_ACTION_TYPE.HARVEST_EASY;
        param.TimeToPerform = time;
        return param;
    }

    [Fact]
    public void ATapSendsAWorkerThatHarvestsTheItem() {
        // With no workers from the shack, the single worker added below is the only one that can
        // be sent.
        ObjectManager objects = BuildLevel(0);
        Harvest(objects, 1f);
        // The item is 4 units from home, costs 1 wood and rewards 2 food.
        ResourceItem item = Item(Vertex(4f, 0f, home), 1, 2);
        Worker worker = objects.workers.AddWorkers(1, WORKER_TYPE.WORKER);
        objects.resources.Wood = 1;
        Heard heard = Listen("WorkerIdle");
        Play(0.1f);
        item.SendMessage("OnTap");
        item.SendMessage("OnTap");
        // Wood goes from 1 to 0 over two taps, so the cost is taken only once.
        Assert.Equal(0, objects.resources.Wood);
        Assert.False(worker.Idle || worker.Hidden);
        // At 2.6 seconds in, the item is still present. By 3.6 seconds it is gone, 2 food is paid
        // and the worker is idle where the item stood, at x = 4.
        Play(2.5f);
        Assert.True(item != null);
        Play(1f);
        Assert.True(item == null);
        Assert.Equal(2, objects.resources.Food);
        Assert.Equal(1, heard.Count("WorkerIdle"));
        Assert.True(worker.Idle);
        Assert.Equal(4f, worker.transform.position.x);
    }

    [Fact]
    public void RequestsAreRefusedWhenDisabledOrShortOfResourcesOrWorkers() {
        // One worker and a dispatcher that does not queue, so a second request is refused while
        // the worker is busy.
        ObjectManager objects = BuildLevel(1, false);
        GraphVertex vertex = Vertex(4f, 0f, home);
        Play(0.1f);
        ResourceItem costly = Item(vertex, 1);
        // The item costs 1 wood and there is none.
        Assert.False(objects.levelControl.Request(costly));
        objects.resources.Wood = 1;
        objects.levelControl.RequestsDisabled = true;
        // Disabled requests are refused even once the wood covers the cost.
        Assert.False(objects.levelControl.Request(costly));
        objects.levelControl.RequestsDisabled = false;
        Assert.True(objects.levelControl.Request(Item(vertex)));
        // The free item took the only worker, so the costly one is refused and its wood is left
        // untouched at 1.
        Assert.False(objects.levelControl.Request(costly));
        Assert.Equal(1, objects.resources.Wood);

        ResourceItem twoWorkers = Item(vertex);
        twoWorkers.requirements.Workers = 2;
        objects.workers.ClearAllActionsOfAllWorkers();
        objects.workers.ApplyRequirements(twoWorkers);
        // A two-worker requirement only logs that it is unsupported. After actions are cleared, a
        // fresh one-worker item can be dispatched at once.
        Assert.Contains("Requirement for more than 1 worker is NOT supported", log.ToString());
        Assert.True(objects.workers.CanDispatchRequestNow(Item(vertex)));
    }

    [Fact]
    public void QueuedRequestsWaitForTheWorkerInOrderAndStaleOnesAreSkipped() {
        // With queueing on and one worker, the four tapped items wait in tap order.
        ObjectManager objects = BuildLevel(1);
        Harvest(objects, 1f);
        GraphVertex vertex = Vertex(4f, 0f, home);
        ResourceItem first = Item(vertex), stale = Item(vertex), second = Item(vertex), third = Item(vertex);
        Play(0.1f);
        foreach (ResourceItem item in new[] { first, stale, second, third }) item.SendMessage("OnTap");
        Assert.False(objects.workers.CanDispatchRequestNow(second));
        // The destroyed item is passed over when its turn comes.
        Object.Destroy(stale.gameObject);
        Play(3.5f);
        Assert.True(first == null);
        Assert.True(second != null);
        Play(1.5f);
        Assert.True(second == null);
        Assert.True(third != null);
        Play(1.5f);
        Assert.True(third == null);
        // Each harvest ends in turn, by 3.6, 5.1 and 6.6 seconds, and the three surviving items
        // pay 1 food each.
        Assert.Equal(3, objects.resources.Food);
    }

    [Fact]
    public void TheIdleWorkerClosestByPathIsSent() {
        ObjectManager objects = BuildLevel(0);
        // "near" is 2 units from home in a straight line but is reached only through (2, 10):
        // about 10.2 + 10 = 20.2 by path. "far" is linked directly at a path distance of 6.
        GraphVertex near = Vertex(2f, 0f, Vertex(2f, 10f, home));
        GraphVertex far = Vertex(6f, 0f, home);
        Assert.Equal(6f, far.GetComponent<DijkstraInfo>().GetDijkstraNodeForVertex(home).Distance, 3);
        Worker atNear = objects.workers.AddWorkers(1, WORKER_TYPE.WORKER);
        atNear.Walker.ActualVertex = near;
        Worker atFar = objects.workers.AddWorkers(1, WORKER_TYPE.WORKER);
        atFar.Walker.ActualVertex = far;
        Play(0.1f);
        objects.levelControl.Request(Item(home));
        Assert.True(atNear.Idle);
        // The worker at "far" is sent because it is closer by path, even though "near" is closer
        // in a straight line.
        Assert.False(atFar.Idle);
    }

    [Fact]
    public void WorkerManagerRoutesEachWorkerTypeToItsDispatcher() {
        ObjectManager objects = BuildLevel(2);
        Heard heard = Listen("WorkersAdded");
        Play(0.1f);
        // The shack starts two ordinary workers, and this call adds three trolls. Two WorkersAdded
        // posts are counted across both.
        Worker troll = objects.workers.AddWorkers(3, WORKER_TYPE.TROLL);
        Assert.Equal(WORKER_TYPE.TROLL, troll.Type);
        Assert.Equal(2, heard.Count("WorkersAdded"));
        Assert.Equal(2, objects.workers.GetWorkerCount(WORKER_TYPE.WORKER));
        Assert.Equal(3, objects.workers.GetHiddenWorkersCount(WORKER_TYPE.TROLL));
        // New trolls start hidden on the home vertex.
        Assert.Same(home, troll.Walker.ActualVertex);

        ResourceItem item = Item(Vertex(4f, 0f, home));
        item.workerType = WORKER_TYPE.TROLL;
        item.SendMessage("OnTap");
        // Tapping a troll item brings one troll out of hiding: the hidden count drops from 3 to 2.
        Assert.Equal(2, objects.workers.GetHiddenWorkersCount(WORKER_TYPE.TROLL));
        objects.workers.ClearAllActionsOfAllWorkers();
        objects.workers.RemoveAllRequests();
        // Actions are cleared, then requests removed, then workers removed; the troll object is
        // then destroyed.
        objects.workers.RemoveAllWorkers();
        Assert.Equal(0, objects.workers.GetWorkerCount(WORKER_TYPE.TROLL));
        Assert.True(troll == null);
        // Neither ALL nor NONE has a dispatcher. Each call logs an error line and throws
        // NullReferenceException, and the two lines appear in the log in call order.
        Assert.Throws<System.NullReferenceException>(() => objects.workers.GetWorkerCount(WORKER_TYPE.ALL));
        Assert.Throws<System.NullReferenceException>(() => objects.workers.GetWorkerCount(WORKER_TYPE.NONE));
        Assert.Contains("ALL is not possible!\nError: WORKER_TYPE.NONE is not possible", log.ToString());
    }

    [Fact]
    public void ResourceManagerTakesGivesAndPostsOnlyRealChanges() {
        ObjectManager objects = BuildLevel(0);
        ResourceManager resources = objects.resources;
        Heard heard = Listen("FoodAmountChanged");
        resources.SetResource(INGAME_RESOURCE_TYPE.FOOD, 5);
        // Setting the same amount a second time posts nothing more.
        resources.SetResource(INGAME_RESOURCE_TYPE.FOOD, 5);
        Assert.Equal(1, heard.Count("FoodAmountChanged"));
        ResourceItem item = Item(home);
        item.requirements.Food = 5;
        Assert.True(resources.RequirementsMet(item));
        resources.ApplyRequirements(item);
        // Taking and then refunding the same 5 food leaves the amount at 5.
        resources.RefundRequirements(item);
        Assert.Equal(5, resources.GetResource(INGAME_RESOURCE_TYPE.FOOD));
        Assert.Equal(RESOURCE_TYPE.OBSTACLE, resources.GetResourceParamsOfType(RESOURCE_TYPE.OBSTACLE).Type);
        // ResourceConfigurator is expected to leave ten ResourceParam components on the master
        // object.
        Assert.Equal(10, objects.GetComponents<ResourceParam>().Length);
    }

    [Fact]
    public void WorkerActionCreatorMakesTheActionsForEachSource() {
        ObjectManager objects = BuildLevel(0);
        Worker worker = objects.workers.AddWorkers(1, WORKER_TYPE.WORKER);
        Harvest(objects, 3f);
        Play(0.1f);
        WorkerActionCreator creator = objects.GetComponent<WorkerActionCreator>();
        Assert.Same(creator, Services.WorkerActions);
        // A single creator serves both as the worker and as the bandit action source.
        Assert.Same(creator, Services.BanditActions);
        Assert.Equal(28, creator.WorkerActionParams.Length);
        ResourceItem item = Item(home);
        // The 3 seconds come from the HARVEST_EASY param that Harvest added.
        Assert.Equal(3f, creator.GetTimeToPerform(item));
        Assert.IsType<GoHandleTaskAction>(creator.CreateWorkerAction(item));

        GraphVertex banditVertex = Vertex(4f, 0f, home);
        ResourceItem bandit = Item(home);
        bandit.resourceType = RESOURCE_TYPE.FIGHTABLE_ITEM;
        bandit.gameObject.AddComponent<GraphWalker>().ActualVertex = banditVertex;
        // A fightable item that carries a GraphWalker gets a hunt-and-fight action instead of the
        // task action.
        Assert.IsType<HuntAndFightWorkerAction>(creator.CreateWorkerAction(bandit));
        bandit.SendMessage("OnTap");
        Play(6.5f);
        Assert.True(bandit == null);
        Assert.Equal(4f, worker.transform.position.x);
        // The worker hunts the bandit down at x = 4, the bandit object is destroyed and the item's
        // default reward of 1 food is paid.
        Assert.Equal(1, objects.resources.Food);

        worker.StartCoroutine(Services.BanditActions.CreateIdleGoHomeAction(1f, false).Perform(worker));
        Play(1f);
        // For its first second, the idle go-home action leaves the worker where it is. By 3.5
        // seconds it is back home at x = 0 and hidden.
        Assert.Equal(4f, worker.transform.position.x);
        Play(2.5f);
        Assert.Equal(0f, worker.transform.position.x);
        Assert.True(worker.Hidden);
        worker.StartCoroutine(Services.BanditActions.CreateGoHomeAndRewardAction(new ResourceContainer { Gold = 3 }).Perform(worker));
        Play(0.2f);
        // Starting from home, the go-home-and-reward action pays the 3 gold within two frames.
        Assert.Equal(3, objects.resources.Gold);
    }
}
