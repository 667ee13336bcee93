using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using BrivaRia.GeneralTools;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// <para>A cycling queue with size (iSize) limited to a specific number as what was given in the constructor's parameter. In this sense, it is a cycling queue.</para>
    /// <para>A very small but fixed amount of memory can drift around over a long time to save the collected items, 
    /// since the memory will be limited to a limited number disregarding how long the program runs for.</para>
    /// 
    /// <para>In the meantime, a par of public counts for both the collected items and the element in the queue are provided. </para>
    /// <para>This queue won't overflow no matter how long the program will run for.</para>
    /// </summary>
    public class FixedSizeQueue<T> : IEnumerable
    {
        #region 1 - private member variables.
        /// <summary>
        /// The current head of the data queue.
        /// </summary>
        private Node cCurFirst;
        /// <summary>
        /// The last place of the allocated memory chain.
        /// </summary>
        private Node cMemoryLast;
        /// <summary>
        /// The place holding the last item of the data queue.
        /// </summary>
        private Node cCurLast;

        /// <summary>
        /// This is used to save the current index in the data structure for the current process.
        /// It is useful if the data queue is given to the sub-classing object.
        /// </summary>
        private Node cObjCurrentPointer;
        private bool bObjCurrentPointerNotBeenMoved = false;

        private int iCount;
        private readonly int iQueueSize = -1;
        #endregion

        #region 2 - constructor.
        /// <summary>
        /// Constructor of the Queue, and creating a cycling queue with (iSize) items.
        /// </summary>
        /// <param name="iSize"></param>
        public FixedSizeQueue( int iSize )
        {
            // All iSize nodes are allocated once here and reused from then on; nothing is
            // allocated after construction.
            Node cCurObj1 = null, cCurObj2 = null;

            if( iSize <= 0 )
            {
                throw new Exception( "A queue size can't be initialized to a non-positive number." );
            }

            iQueueSize = iSize;
            
            for( int i = 0; i < iSize; i++ )
            {
                if( i == 0 )
                {
                    // 1 - Create the very first memory place.
                    cCurFirst = new Node();
                    cCurObj1 = cCurFirst;
                }
                else
                {
                    // 2 - Create the following memory places and concatenate them with the previous applied memory places.
                    cCurObj2 = new Node();
                    cCurObj2.previous = cCurObj1;
                    cCurObj1.next = cCurObj2;
                    cCurObj1 = cCurObj2;

                    if( i == iSize - 1 )
                    {
                        // 3 - outout the last place for later concatenation.
                        cMemoryLast = cCurObj2;
                    }
                }
            }
        }
        #endregion
        
        #region 3 - Adding/popping item to/out of the queue.
        #region 1 - Add a new item to the queue.
        /// <summary>
        /// Add a new item to the queue.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>The element popped out of the queue.</returns>
        public T Enqueue( T obj )
        {
            bObjCurrentPointerNotBeenMoved = true;

            // With a single slot, enqueue replaces the only value and returns the old one, which
            // is default(T) the first time.
            if( QueueSize == 1 )
            {
                T cRet = cCurFirst.Value;
                cCurFirst.Value = obj;
                Count = 1;
                return cRet;
            }
            else if( cCurLast != cMemoryLast )
            {
                if( cCurLast == null ) // First time add item.
                {
                    cCurLast = cCurFirst;
                }
                else
                {
                    cCurLast = cCurLast.next;
                }
                
                cCurLast.Value = obj;

                Count += 1;
                return default(T);
            }
            else
            {
                // When the queue is full the oldest node is moved to the end and reused, so the
                // oldest item is dropped and returned while Count stays at QueueSize.
                T cRet = cCurFirst.Value;

                Node cTargetPlace = cCurFirst;
                cCurFirst = cCurFirst.next;
                cCurFirst.previous = null;
                cTargetPlace.next = null;
                cTargetPlace.previous = cMemoryLast;
                cMemoryLast.next = cTargetPlace;
                cMemoryLast = cTargetPlace;

                cMemoryLast.Value = obj;
                cCurLast = cMemoryLast;

                return cRet;
            }
        }
        #endregion


        #region 2 - Pop a new item out of the queue.
        /// <summary>
        /// Pop a new item out of the queue.
        /// </summary>
        /// <returns>The element popped out of the queue.</returns>
        public T Dequeue()
        {
            bObjCurrentPointerNotBeenMoved = true;

            if( QueueSize == 1 )
            {
                T cRet = cCurFirst.Value;
                cCurFirst.Value = default(T);
                Count = 0;
                return cRet;
            }
            else if( cCurLast != null )
            {
                // Removing the only item leaves the queue empty, which is marked by a null
                // cCurLast.
                if( cCurLast == cCurFirst )
                {
                    cCurLast = null;
                }
                T cRet = cCurFirst.Value;

                Node cTargetPlace = cCurFirst;
                cCurFirst = cCurFirst.next;

                cTargetPlace.Value = default(T);
                cTargetPlace.next = null;

                // The freed node goes to the end of the chain for reuse; its previous link points
                // at the former last node.
                cTargetPlace.previous = cMemoryLast;
                cMemoryLast.next = cTargetPlace;
                cMemoryLast = cTargetPlace;

                Count -= 1;

                return cRet;
            }

            // An empty queue returns default(T) and does not throw.
            return default(T);
        }
        #endregion
        #endregion


        #region 4 - Implement IEnumrator interface.
        public System.Collections.IEnumerator GetEnumerator()
        {
            Node cCur = cCurFirst;

            // The walk stops after Count nodes, so spare nodes past cCurLast are never yielded.
            for( int i = 1; i <= this.Count; i++ )
            {
                yield return cCur.Value;

                if( cCur.next == null )
                {
                    break;
                }
                
                cCur = cCur.next;
            }
        }
        #endregion
        

        #region 5 - ToString.
        public override string ToString()
        {
            Node cCur = cCurFirst;
            StringBuilder sb = new StringBuilder();

            for( int i = 1; i <= this.Count; i++ )
            {
                // A null item throws here, because ToString is called on each value.
                sb.AppendLine( cCur.Value.ToString() );

                if( cCur.next == null )
                {
                    break;
                }

                cCur = cCur.next;
            }

            return sb.ToString().Trim();
        }
        #endregion
        

        #region 6 - Public variables that can be used to get some key variables in the cycling queue and move the pointer in the queue.
        /// <summary>
        /// Describe the amount of collected data.
        /// </summary>
        public int Count
        {
            get { return iCount; }
            private set { iCount = value; }
        }
        /// <summary>
        /// This is the pre-configured queue size.
        /// </summary>
        public int QueueSize
        {
            get { return iQueueSize; }
        }        
        /// <summary>
        /// Point the current pointer to the first item.
        /// </summary>
        /// <returns>The current item.</returns>
        public T MoveToFirstItem()
        {
            cObjCurrentPointer = cCurFirst;

            // On an empty queue this returns default(T).
            return cObjCurrentPointer.Value;
        }
        /// <summary>
        /// Point the current pointer to the last item.
        /// </summary>
        /// <returns>The current item.</returns>
        public T MoveToLastItem()
        {
            cObjCurrentPointer = cCurLast ?? cCurFirst;

            return cObjCurrentPointer.Value;
        }
        /// <summary>
        /// Point the current pointer to the next item.
        /// </summary>
        /// <returns>The current item.</returns>
        public T MoveToNextItem()
        {
            if( cObjCurrentPointer == null )
            {
                throw new Exception( "The pointer has not been located to any item yet." );
            }
            else if( cObjCurrentPointer == ( cCurLast ?? cCurFirst ) )
            {
                return cObjCurrentPointer.Value;
            }
            else
            {
                cObjCurrentPointer = cObjCurrentPointer.next;
            }

            return cObjCurrentPointer.Value;
        }
        /// <summary>
        /// Point the current pointer to the previous item.
        /// </summary>
        /// <returns>The current item.</returns>
        public T MoveToPreviousItem()
        {
            if( cObjCurrentPointer == null )
            {
                throw new Exception( "The pointer has not been located to any item yet." );
            }
            else if( cObjCurrentPointer == cCurFirst )
            {
                return cCurFirst.Value;
            }
            else
            {
                cObjCurrentPointer = cObjCurrentPointer.previous;
            }

            return cObjCurrentPointer.Value;
        }
        /// <summary>
        /// The memory the current pointer has been pointed. If it is null, it means that the the pointer has not been located yet.
        /// </summary>
        public T CurrentItem
        {
            get 
            { 
                if( cObjCurrentPointer == null )
                {
                    throw new Exception( "The pointer has not been located to any item yet." );
                }

                return cObjCurrentPointer.Value; 
            }
        }
        /// <summary>
        /// Used to initialize the iterator (current queue item pointer).
        /// </summary>
        public object CurrentPointerLocation
        {
            // Reading the location clears the flag, so it can be set back until the next enqueue
            // or dequeue.
            get { bObjCurrentPointerNotBeenMoved = false; return cObjCurrentPointer; }
            set 
            {
                if( value == null || !( value is Node ) )
                {
                    throw new Exception( "The value to be set is not belonged to the current memory structure." );
                }
                // Any enqueue or dequeue since the last read makes a saved location stale, so
                // setting it throws.
                if( bObjCurrentPointerNotBeenMoved )
                {
                    throw new Exception( "An enqueue or dequeue operation has moved the CurrentPointerLocation to an unknown location. Please initialize the pointer first by calling MoveToFirst() or MoveToLast().");
                }
                cObjCurrentPointer = ( Node )value; 
            }
        }
        #endregion


        #region 1 - Private classes.
        /// <summary>
        /// The structure is made of double link list, to provide next and previous linking to be a double linked cycling queue.
        /// </summary>
        private class Node
        {
            public T Value;
            public Node previous;
            public Node next;
        }
        #endregion
    }
}
