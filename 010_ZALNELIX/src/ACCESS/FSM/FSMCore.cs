using System;
using System.Collections.Generic;
using System.Linq;
using ACCESS.Message;
using UnityEngine;

namespace ACCESS.FSM
{
    /// <summary>
    /// Core of Finite State Machine, processing states on FSMSates enum
    /// </summary>
    public static class FSMCore
    {
        private static bool _init;

        /// <summary>
        /// Return true if single state have condition TRUE (some state is set every time)
        /// </summary>
        public static bool IsActive(this FSMStates state)
        {
            return IsStateActive(state);
        }

        /// <summary>
        /// Set single state active
        /// </summary>
        public static void SetActive(this FSMStates state, object whoSet)
        {
            SetStateActive(state, whoSet);
        }

        private static Dictionary<int, List<FSMStates>> _groups;
        private static Dictionary<int, int> _statesAndGroups;
        private static Dictionary<int, FSMStates> _statesCondition;

        private static bool IsStateActive(FSMStates state)
        {
            if (!_init)
                Init();

            // A state counts as active only when its group has a recorded state and that state is
            // this one.
            return _statesCondition.ContainsKey(GetStateGroup(state)) && _statesCondition[GetStateGroup(state)] == state;
        }

        public static void SetStateActive(FSMStates state, object whoSet)
        {
            if (!_init)
                Init();
            bool found = false;
            // When another state of the same group is active, its listeners get false before the
            // new state is stored.
            if (_statesCondition.ContainsKey(GetStateGroup(state)))
                if (_statesCondition[GetStateGroup(state)] != state)
                    Manager.MessageCall(whoSet, _statesCondition[GetStateGroup(state)].ToString(), false);
                else
                    found = true;
            // Setting a state that is already active sends no messages at all.
            if (!found)
            {
                _statesCondition[GetStateGroup(state)] = state;
                // Bool listeners are told before the FSMStates listeners, so each sees the new
                // state already stored.
                Manager.MessageCall(whoSet, state.ToString(), true); // Call for bool section listeners first

                Manager.MessageCall(whoSet, state.ToString(), state); // Call FSMState section listeners
            }

        }

        /// <summary>
        /// Set multiple states active
        /// </summary>
        public static void SetStatesActive(object whoSet, params FSMStates[] states)
        {
            // A null or empty list does nothing.
            int length = states != null ? states.Length : 0;
            if (length == 0)
                return;
            for (int i = 0; i < length; i++)
                SetStateActive(states[i], whoSet);
        }


        /// <summary>
        /// Register FSM states for states changes, true - listener for older state will be called with value false
        /// </summary>
        /// <param name="registerFor">
        /// Registrator
        /// </param>
        /// <param name="listener">
        /// Listener function
        /// </param>
        /// <param name="fsmStates">
        /// FSMStates what want to receive states changes
        /// </param>

        public static void RegisterForStateChange(object registerFor, Manager.AllInOne<FSMStates> listener,
                                                                     params FSMStates[] fsmStates)
        {
            // A null list throws here, unlike SetStatesActive.
            int size = fsmStates.Length;
            for (int i = 0; i < size; i++)
                Manager.MessageRegister( registerFor, fsmStates[i].ToString(), listener );
        }

        /// <summary>
        /// Unregister FSM states for states changes
        /// </summary>
        /// <param name="registerFor">
        /// Registrator
        /// </param>
        /// <param name="fsmStates">
        /// FSMStates what listeners want to unregister from state changes
        /// </param>
        public static void UnRegisterForStateChange(object registerFor, Manager.AllInOne<FSMStates> listener,
                                                                       params FSMStates[] fsmStates)
        {
            int size = fsmStates.Length;
            for (int i = 0; i < size; i++)
                Manager.MessageUnRegister( registerFor, fsmStates[i].ToString(), listener);
        }

        /// <summary>
        /// Register FSM states for states changes, value is true active for state, false - inactive
        /// </summary>
        /// <param name="registerFor">
        /// Registrator
        /// </param>
        /// <param name="listener">
        /// Listener function
        /// </param>
        /// <param name="fsmStates">
        /// FSMStates what want to receive states changes
        /// </param>

        public static void RegisterForStateChange(object registerFor, Manager.AllInOne<bool> listener, params FSMStates[] fsmStates)
        {
            int size = fsmStates.Length;
            for (int i = 0; i < size; i++)
                Manager.MessageRegister( registerFor, fsmStates[i].ToString(), listener);
        }

        /// <summary>
        /// Unregister FSM states for states changes
        /// </summary>
        /// <param name="registerFor">
        /// Registrator
        /// </param>
        /// <param name="fsmStates">
        /// FSMStates what listeners want to unregister from state changes
        /// </param>
        public static void UnRegisterForStateChange(object registerFor, Manager.AllInOne<bool> listener, params FSMStates[] fsmStates)
        {
            int size = fsmStates.Length;
            for (int i = 0; i < size; i++)
                Manager.MessageUnRegister(registerFor, fsmStates[i].ToString(), listener);
        }

        /// <summary>
        /// Return object that most actual set any state
        /// </summary>
        /// <returns></returns>
        public static object WhoSetLastState()
        {
            return Manager.CurrentSender;
        }

        private static int GetStateGroup(FSMStates state)
        {
            // Throws for a value not declared in FSMStates, since only declared names are mapped.
            return _statesAndGroups[(int)state];
        }

        public static void ClearAllStates()
        {
            Clear();
        }

        private static void Clear()
        {
            // Clearing resets the flag, so the next query runs Init again and sets NONE once more.
            _init = false;
            if (_statesCondition != null) _statesCondition.Clear();
        }

        private static void Init()
        {
            // This runs on every Init, including after each clear, so the clear handler may be
            // registered more than once.
            Manager.OnClearListenersRegister(Clear);

            // Group tables survive a clear; only the active states are rebuilt.
            if (_statesAndGroups != null)
            {
                _init = true;
                SetStateActive(FSMStates.NONE, new object());
                return;
            }

            _statesCondition = new Dictionary<int, FSMStates>();
            _statesAndGroups = new Dictionary<int, int>();
            _groups = new Dictionary<int, List<FSMStates>>();

            string[] names = Enum.GetNames(typeof(FSMStates));

            foreach (string fsmStates in names)
            {
                int lastEnumerator = fsmStates.LastIndexOf("_", StringComparison.Ordinal);
                if (lastEnumerator > -1)
                {
                    // The group key is the hash of the name up to and including its last
                    // underscore, so "Map_Drag_Enable" and "Map_Drag_Disable" share a group.
                    int group = fsmStates.Substring(0, lastEnumerator + 1).GetHashCode();
                    if (_groups.ContainsKey(group))
                        if (_groups[group] != null)
                            _groups[group].Add((FSMStates)Enum.Parse(typeof (FSMStates), fsmStates));
                        else
                            _groups[group] = new List<FSMStates>()
                                {(FSMStates) Enum.Parse(typeof (FSMStates), fsmStates)};
                    else
                        _groups.Add(group, new List<FSMStates>() {(FSMStates) Enum.Parse(typeof (FSMStates), fsmStates)});

                    _statesAndGroups[(int)Enum.Parse(typeof(FSMStates), fsmStates)] = group;
                }
                else
                {
                    // Names with no underscore all share one group, so only one of them can be
                    // active at a time.
                    int group = string.Empty.GetHashCode();
                    if (_groups.ContainsKey(group))
                        if (_groups[group] != null)
                            _groups[group].Add((FSMStates)Enum.Parse(typeof(FSMStates), fsmStates));
                        else
                            _groups[group] = new List<FSMStates>()
                                {(FSMStates) Enum.Parse(typeof (FSMStates), fsmStates)};
                    else
                        _groups.Add(group, new List<FSMStates>() {(FSMStates) Enum.Parse(typeof (FSMStates), fsmStates)});

                    _statesAndGroups[(int)Enum.Parse(typeof(FSMStates), fsmStates)] = group;
                }
            }
            // The flag is set before SetStateActive, which would otherwise call Init again.
            _init = true;

            SetStateActive(FSMStates.NONE, new object());
        }

        /// <summary>
        /// Get is any state from list of FSMStates is active
        /// </summary>
        /// <param name="fsmStates">
        /// List of FSMStates
        /// </param>
        /// <returns>
        /// Return true if any of FSMStates set active
        /// </returns>
        public static bool IsAnyStateActive(FSMStates[] fsmStates)
        {
            // A null or empty list counts as active.
            if (fsmStates == null)
                return true;
            int count = fsmStates.Length;
            if (count == 0)
                return true;
            for (int i = 0; i < count; i++)
                if (IsActive(fsmStates[i]))
                    return true;
            return false;
        }

        public static List<FSMStates> GetActiveFSMStatesList()
        {
            if (!_init)
                Init();
            List<FSMStates> retval = new List<FSMStates>();
            // The result holds one state for each group that has an active state.
            foreach (var activeState in _statesCondition)
                retval.Add(activeState.Value);

            return retval;
        }
    }

    /// <summary>
    /// Extender for FSM States (FSMStates enum), ease convert enum to message names (strings), used as MessageName argument in Message processing, required for FSM states Register/Unregister/Call/DoFlushs
    /// </summary>
    public static class MessageNamesExtender
    {
        private static bool _init;
        private static Dictionary<int, string> _strings = new Dictionary<int, string>();

        private static void ProcessNames()
        {
            _strings = new Dictionary<int, string>();

            var names = Enum.GetNames(typeof (FSMStates));

            int count = names.Length;
            for (int i = 0; i < count; i++)
            {
                var item = (int) Enum.Parse(typeof (FSMStates), names[i]);

                // Enum names sharing a value keep the first name returned for it.
                if (!_strings.ContainsKey(item))
                    _strings.Add(item, names[i]);
            }
            _init = true;

        }

        /// <summary>
        /// Convert enum to message names (strings), optimized, any string will be calculated once
        /// </summary>
        public static string ConvertToString(this FSMStates name)
        {
            if (!_init)
                ProcessNames();

            // Throws for a value with no declared name.
            return _strings[(int) name];
        }

    }

    /// <summary>
    /// Extensions and helpers for the State Machine
    /// </summary>
    public static class FSM2VisualStudio
    {
        /// <summary>
        /// This is the enum value zero, which Init activates as FSMStates.NONE.
        /// </summary>
        public static FSMStates NONE = 0;

        public static class Map
        {
            public static class Drag
            {
                public static FSMStates Enable = FSMStates.Map_Drag_Enable;
                public static FSMStates Disable = FSMStates.Map_Drag_Disable;
            }
        }

        public static class Input
        {
            public static class Drag
            {
                public static FSMStates On = FSMStates.Input_Drag_On;
                public static FSMStates Off = FSMStates.Input_Drag_Off;
            }
        }
    }
}
