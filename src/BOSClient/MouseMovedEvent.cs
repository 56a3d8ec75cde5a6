/*
 * Parameterless callback type used to signal that the mouse moved.
 */
namespace BOSClient;

public delegate void MouseMovedEvent();
