/*
 * Checks that an ActionsManager resolved from a freshly initialised container routes each named
 * action, invoked through FindAction, to the subscribed instances only, and stops after
 * Unsubscribe. The nested types give actions three ways: a marked interface method, marked class
 * methods (one named Rst by its attribute argument) and an override marked again in Tank. The
 * calls string records which bodies ran, in order.
 */
using System.Linq;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
using Xunit;

namespace Game.Tests.ActionsSystem
{
    public class ActionsManagerTests
    {
        [ActionHandler]
        public interface IJumper
        {
            [ActionHandler] void Jump();
        }

        public class Unit : IJumper
        {
            public string calls = "";
            public void Jump() { calls += "J"; }
            [ActionHandler] public virtual void Fire(float power) { calls += "F" + power; }
            [ActionHandler("Rst")] public void Reset() { calls += "R"; }
        }

        public class Tank : Unit
        {
            [ActionHandler] public override void Fire(float power) { calls += "T" + power; }
        }

        static ActionsManager Create()
        {
            var container = new UnityContainer();
            container.Init();
            return (ActionsManager) container.Resolve(typeof(ActionsManager));
        }

        [Fact]
        public void ActionsReachSubscribedInstancesOfTheTypeAndItsDescendants()
        {
            var manager = Create();
            // The assertions fix the lists: GetActionsForType gives all three names for Tank,
            // while GetAllActionsForType gives only Fire, the one marked again on Tank.
            Assert.Equal(new[] { "Jump", "Rst", "Fire" }, manager.GetActionsForType(typeof(Tank)).Select(a => a.Name));
            Assert.Equal(new[] { "Fire" }, manager.GetAllActionsForType(typeof(Tank)).Select(a => a.Name));

            Unit unit = new Unit(), tank = new Tank(), idle = new Tank();
            manager.Subscribe(true, unit, tank);
            manager.FindAction(typeof(IJumper), "Jump").Invoke();
            manager.FindAction(typeof(Unit), "Rst").Invoke();
            manager.FindAction(typeof(Unit), "Fire").Invoke(1f);
            manager.FindAction(typeof(Tank), "Fire").Invoke(2f);
            // Unit's Fire and Tank's Fire act as separate actions: the one with 1 reached only
            // unit and the one with 2 only tank, while Jump and Rst reached both. idle was never
            // subscribed, so it recorded nothing.
            Assert.Equal("JRF1", unit.calls);
            Assert.Equal("JRT2", tank.calls);
            Assert.Equal("", idle.calls);

            manager.Unsubscribe(tank);
            manager.FindAction(typeof(Unit), "Rst").Invoke();
            // Once tank is unsubscribed, Rst reaches unit alone.
            Assert.Equal("JRT2", tank.calls);
            Assert.Equal("JRF1R", unit.calls);
        }

        [Fact]
        public void SubscribingByNameTakesOnlyThatAction()
        {
            var manager = Create();
            var tank = new Tank();
            manager.Subscribe(tank, "Fire");
            manager.Subscribe(tank, "Jump");   // inherited, not declared on Tank: nothing subscribed
            manager.FindAction(typeof(Tank), "Fire").Invoke(3f);
            manager.FindAction(typeof(IJumper), "Jump").Invoke();
            Assert.Equal("T3", tank.calls);
        }
    }
}
