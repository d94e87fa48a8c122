/*
 * State values for toggling map drag, the map and input drag, with NONE as zero.
 */
namespace ACCESS.FSM {
    public enum FSMStates {
        NONE = 0,
        Map_Drag_Enable,
        Map_Drag_Disable,
        Map_Disable,
        Map_Enable,
        Input_Drag_On,
        Input_Drag_Off
    }
}
