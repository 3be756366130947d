/*
 * Checks both state-machine bases, the plain MMultiplexScene and the singleton
 * MMultiplexSingletonScene, with the same cases by reaching their public methods through
 * reflection. Three recording states write each Enter, Execute and Exit call into one static list,
 * which Build clears before it makes a fresh machine. The tests cover changing, adding and
 * removing current states, the capped history read through GetPrevState, and how that history
 * stays in step with adds and removals. They also check how GetClassName strips the clone and
 * namespace parts from a component's ToString text.
 */
using System.Collections.Generic;
using MBelvotecLibrary;
using UnityEngine;
using Xunit;

namespace Tests
{
	public abstract class RecordingState : HState
	{
		/// <summary>
		/// Enter records its first parameter if there is one, so passing 1 records StateA.Enter1
		/// and passing nothing records StateA.Enter.
		/// </summary>
		public override void Enter(params object[] oParams) { StateMachineTests.pCallList.Add(GetType().Name + ".Enter" + (oParams.Length > 0 ? oParams[0] : "")); }
		public override void Execute() { StateMachineTests.pCallList.Add(GetType().Name + ".Execute"); }
		public override void Exit() { StateMachineTests.pCallList.Add(GetType().Name + ".Exit"); }
	}

	public class StateA : RecordingState { }
	public class StateB : RecordingState { }
	public class StateC : RecordingState { }

	/// <summary>
	/// Fills its table in Awake from the states' names, as the game's scene managers do.
	/// </summary>
	public class PlainScene : MMultiplexScene
	{
		private void Awake()
		{
			// Each state is keyed by the bare class name that GetClassName takes from its ToString
			// text, so the name overloads can find it. A second state of the same class would make
			// Dictionary.Add throw.
			cStateList = new Dictionary<string, HState>();
			for (int i = 0; i < StateList.Count; i++)
				cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
		}
	}

	public class SingletonScene : MMultiplexSingletonScene<SingletonScene>
	{
		private void Awake()
		{
			// Fills the table the same way as PlainScene, for the singleton base.
			cStateList = new Dictionary<string, HState>();
			for (int i = 0; i < StateList.Count; i++)
				cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
		}
	}

	public class StateMachineTests : EngineTest
	{
		/// <summary>
		/// Static so that the states can write to it without a reference to the test; Build clears
		/// it for each new machine.
		/// </summary>
		internal static readonly List<string> pCallList = new List<string>();

		/// <summary>
		/// The two machines have the same surface but no common base, so each test drives both.
		/// </summary>
		private sealed class Machine
		{
			public MonoBehaviour pBehaviour;
			/// <summary>
			/// Takes the first public method with the given name and argument count whose first
			/// parameter accepts the first argument, which tells the string and int overloads of
			/// ChangeState apart. Parameters after the first are not checked.
			/// </summary>
			public object Call(string sMethod, params object[] pArgumentArray)
			{
				foreach (System.Reflection.MethodInfo pMethod in pBehaviour.GetType().GetMethods())
					if (pMethod.Name == sMethod && pMethod.GetParameters().Length == pArgumentArray.Length
						&& (pArgumentArray.Length == 0 || pMethod.GetParameters()[0].ParameterType.IsInstanceOfType(pArgumentArray[0])))
						return pMethod.Invoke(pBehaviour, pArgumentArray);
				// Reached when no method fits, so a misspelt name fails the test instead of
				// passing silently.
				throw new System.MissingMethodException(sMethod);
			}
			public List<HState> Current { get { return (List<HState>)Call("GetCurrentState"); } }
			public List<HState> Prev(int nIndex) { return (List<HState>)Call("GetPrevState", nIndex); }
		}

		private Machine Build(bool bSingleton)
		{
			pCallList.Clear();
			Machine pMachine = new Machine();
			EngineHost.Build(() =>
			{
				List<HState> pStateList = new List<HState>
				{
					new GameObject("StateA").AddComponent<StateA>(),
					new GameObject("StateB").AddComponent<StateB>(),
					new GameObject("StateC").AddComponent<StateC>()
				};
				GameObject pMng = new GameObject("Mng");
				if (bSingleton)
					pMng.AddComponent<SingletonScene>().StateList = pStateList;
				else
					pMng.AddComponent<PlainScene>().StateList = pStateList;
				// The scene component is the only MonoBehaviour on Mng, so
				// GetComponent<MonoBehaviour> returns it.
				pMachine.pBehaviour = pMng.GetComponent<MonoBehaviour>();
			});
			return pMachine;
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StateMachine_ChangesAddsSubsAndRunsCurrentStates(bool bSingleton)
		{
			Machine pMachine = Build(bSingleton);

			// The third argument is the force flag and the fourth holds the parameters passed to
			// Enter. The int overload picks a state by its StateList index, so 1 means StateB.
			pMachine.Call("ChangeState", "StateA", false, new object[] { 1 });
			pMachine.Call("ChangeState", 1, false, new object[0]);
			Assert.Equal(new[] { "StateA.Enter1", "StateA.Exit", "StateB.Enter" }, pCallList);

			pCallList.Clear();
			// Changing to the current state without force, to an unknown name or to an
			// out-of-range index does nothing and runs no Enter or Exit.
			pMachine.Call("ChangeState", "StateB", false, new object[0]);
			pMachine.Call("ChangeState", "Missing", false, new object[0]);
			pMachine.Call("ChangeState", 7, false, new object[0]);
			Assert.Empty(pCallList);
			// With force set to true, the current state is left and then entered again.
			pMachine.Call("ChangeState", "StateB", true, new object[0]);
			Assert.Equal(new[] { "StateB.Exit", "StateB.Enter" }, pCallList);

			pCallList.Clear();
			// AddState enters the new state at once, and on the next frame Execute runs for every
			// current state in the order the states were added.
			pMachine.Call("AddState", "StateC", false, new object[0]);
			pMachine.Call("AddState", "StateA", false, new object[0]);
			EngineHost.Frame(1f / 60f);
			Assert.Equal(new[] { "StateC.Enter", "StateA.Enter", "StateB.Execute", "StateC.Execute", "StateA.Execute" }, pCallList);

			pCallList.Clear();
			// SubState runs the removed state's Exit, and AllSubState then removes every state
			// except the first, so only StateB is left.
			pMachine.Call("SubState", "StateC");
			Assert.Equal(new[] { "StateB", "StateA" }, pMachine.Current.ConvertAll(pState => pState.GetType().Name));
			pMachine.Call("AllSubState");
			Assert.Equal(new[] { "StateC.Exit", "StateA.Exit" }, pCallList);
			Assert.Single(pMachine.Current);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StateMachine_HistoryKeepsAtMostThreeEntries_AndAddStateNeedsAMainState(bool bSingleton)
		{
			Machine pMachine = Build(bSingleton);
			// Without a main state, AddState adds nothing and writes a log line instead.
			pMachine.Call("AddState", "StateA", false, new object[0]);
			Assert.Empty(pMachine.Current);
			Assert.Contains("[Log] Not CurrentList < 1 !", EngineHost.pLogList);

			Assert.Null(pMachine.Prev(0));
			// Only three sets are kept, oldest first: the ones replaced by the third, fourth and
			// fifth changes, which are StateB, StateC and StateA.
			string[] sOrderArray = { "StateA", "StateB", "StateC", "StateA", "StateB" };
			foreach (string sState in sOrderArray)
				pMachine.Call("ChangeState", sState, false, new object[0]);

			// Copies of the sets before the last three changes, oldest first.
			Assert.Equal(new[] { "StateB", "StateC", "StateA" }, new[] { Names(pMachine.Prev(0)), Names(pMachine.Prev(1)), Names(pMachine.Prev(2)) });
			// An index past the kept entries, or below zero, returns null rather than throwing.
			Assert.Null(pMachine.Prev(3));
			Assert.Null(pMachine.Prev(-1));
		}

		private static string Names(List<HState> pStateList)
		{
			return string.Join(",", pStateList.ConvertAll(pState => pState.GetType().Name));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StateMachine_AddAndSubKeepTheHistoryInStepWithItsCounter(bool bSingleton)
		{
			Machine pMachine = Build(bSingleton);
			// Each later change or add stores the set as it stood before it, giving A, then A,B,
			// then C,B.
			pMachine.Call("ChangeState", "StateA", false, new object[0]);
			pMachine.Call("AddState", "StateB", false, new object[0]);
			pMachine.Call("ChangeState", "StateC", false, new object[0]);
			pMachine.Call("AddState", "StateA", false, new object[0]);
			Assert.Equal(new[] { "StateA", "StateA,StateB", "StateC,StateB" }, new[] { Names(pMachine.Prev(0)), Names(pMachine.Prev(1)), Names(pMachine.Prev(2)) });

			// Each removed state takes the newest history entry with it.
			pMachine.Call("AllSubState");
			pMachine.Call("AddState", "StateB", false, new object[0]);
			Assert.Equal(new[] { "StateA", "StateC" }, new[] { Names(pMachine.Prev(0)), Names(pMachine.Prev(1)) });
			Assert.Null(pMachine.Prev(2));
			Assert.Equal("StateC,StateB", Names(pMachine.Current));

			// A state added without a history entry takes none when it goes, and the counter stays at zero.
			Machine pOther = Build(bSingleton);
			pOther.Call("ChangeState", "StateA", false, new object[0]);
			pOther.Call("AddState", "StateB", true, new object[0]);
			pOther.Call("SubState", "StateB");
			pOther.Call("AddState", "StateC", false, new object[0]);
			pOther.Call("AddState", "StateB", false, new object[0]);
			Assert.Equal(new[] { "StateA", "StateA,StateC" }, new[] { Names(pOther.Prev(0)), Names(pOther.Prev(1)) });
		}

		[Fact]
		public void GetClassName_SkipsCloneAndNamespace()
		{
			// A prefab registered under a resource path lets Resources.Load and Instantiate make a
			// copy whose name ends in (Clone).
			EngineHost.RegisterPrefab("Test/StateB", pRoot => pRoot.AddComponent<StateB>());
			GameObject pCopy = (GameObject)Object.Instantiate(Resources.Load("Test/StateB"));
			MMultiplexScene pScene = new GameObject("Scene").AddComponent<PlainScene>();

			Assert.Equal("StateB(Clone) (Tests.StateB)", pCopy.GetComponent<StateB>().ToString());
			Assert.Equal("StateB", pScene.GetClassName(pCopy.GetComponent<StateB>().ToString()));
			Assert.Equal("SGameEnterState", pScene.GetClassName("SGameEnterState (SGameEnterState)"));
			// Only the class part after the last dot inside the parentheses is kept.
			Assert.Equal("HState", pScene.GetClassName("Mng (MBelvotecLibrary.HState)"));
			Assert.Equal("Plain", pScene.GetClassName("Plain"));
			Assert.Equal("StateB", pScene.GetClassName("StateB(Clone)"));
			Assert.Equal(string.Empty, pScene.GetClassName(null));
			SingletonScene pSingleton = new GameObject("Other").AddComponent<SingletonScene>();
			Assert.Equal("HState", pSingleton.GetClassName("Mng(Clone) (MBelvotecLibrary.HState)"));
			Assert.Equal("StateB", pSingleton.GetClassName("StateB(Clone)"));
		}
	}
}
