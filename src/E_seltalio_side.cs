/*
 * Declares four direction values, numbered 0 to 3 in declared order.
 */
using UnityEngine;

public enum E_seltalio_side : int { Left_right, Right_left, Down_up, Up_down }
