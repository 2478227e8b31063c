/*
 * Coroutine hooks that run before and after a subscene is shown or hidden.
 */
using System.Collections;
public interface ISubsceneLifecycle
{
	IEnumerator onBeforeShow();

	IEnumerator onAfterShow();

	IEnumerator onBeforeHide();

	IEnumerator onAfterHide();
}
