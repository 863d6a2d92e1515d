/*
 * Internal serializable summary states 0 to 4, visible only within its own assembly.
 */
using System;

[global::System.Serializable]
internal enum SummaryState
{
    InitialState = 0,
    IntermediateState = 1,
    DeletingItems = 2,
    DraggingItems = 3,
    FinalState = 4,
}
