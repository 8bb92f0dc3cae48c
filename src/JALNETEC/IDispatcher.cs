using System;

namespace JALNETEC {
  /// <summary>Marshals actions to the main Unity thread.</summary>
  public interface IDispatcher {
    /// <summary>
    /// Enqueues the specified action to be dispatched on the next call to
    /// <see cref="InvokePendingAction"/>.
    /// 
    /// This function is thread safe.
    /// </summary>
    /// <param name="fn">
    /// Fn to be dispatched in a future call to <see cref="InvokePendingAction"/>.
    /// </param>
    void InvokeAction(Action fn);

    /// <summary>
    /// Clears the dispatcher and invokes all pending operations previously queued with
    /// <see cref="InvokeAction"/>.
    /// 
    /// This function is not thread safe.
    /// </summary>
    void InvokePendingAction();
  }
}
