/*
 * Common base for bundle, asset and scene operations: subclasses implement Load, Update and IsDone
 * and invoke the registered delegates when they complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace renrivel
{
	public abstract class NBAssetBundleLoadOperation : IEnumerator 
	{
		public GameConfigAssetBundle Config { get; protected set; }

	    protected LinkedList<LoadingOperationFinish> _FinishDelegates;

        public object Current
        {
            get { return null; }
        }

        /// <summary>
        /// This only reports IsDone and never calls Update, so a coroutine yielding the operation
        /// waits each frame while Update is driven elsewhere.
        /// </summary>
        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }

		public abstract bool Update ();
		public abstract bool IsDone ();
		public abstract void Load();

		protected NBAssetBundleLoadOperation ()
		{
		}

		public void RegisterFinishDelegate(LoadingOperationFinish del)
		{
			if(_FinishDelegates == null)
				_FinishDelegates = new LinkedList<LoadingOperationFinish>();
            // Delegates run in registration order, and one added twice runs twice.
            _FinishDelegates.AddLast(del);
		}
	}
}
