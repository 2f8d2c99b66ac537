/*
 * Enumerates whether a pointer event comes from a mouse or touch.
 */
using UnityEngine;
using Rewired.Integration.UnityUI;

namespace Rewired.Integration.UnityUI {
public enum PointerEventType {
    Mouse,
    Touch
}

}
