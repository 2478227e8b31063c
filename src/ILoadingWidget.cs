/*
 * Coroutine hooks for a loading widget: before unload, before load and after load.
 */
using System.Collections;
public interface ILoadingWidget
{
	IEnumerator BeforeUnload();

	IEnumerator BeforeLoad();

	IEnumerator AfterLoad();
}
