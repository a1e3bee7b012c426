/*
 * A bounded blocking queue for producer and consumer threads. m_SemWrite counts free slots and
 * m_SemRead counts filled ones, so Enqueue blocks while the queue is full and Dequeue blocks while
 * it is empty. The lock guards only the inner Queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace EVTELIO.Toolkit {
    public class PCQueue<T> {
        Semaphore m_SemRead, m_SemWrite;
        Object m_LockObj;
        Queue<T> m_Queue;
        public PCQueue(int maxElements) {
            // Readers start with no permits and writers with maxElements, so a capacity of 300
            // allows 300 enqueues before one blocks.
            m_SemRead = new Semaphore(0, maxElements);
            m_SemWrite = new Semaphore(maxElements, maxElements);
            m_LockObj = new Object();
            m_Queue = new Queue<T>();
        }
        public void Enqueue(T elem) {
            m_SemWrite.WaitOne();
            lock (m_LockObj) {
                // A woken reader still waits for this lock, so the element is added before it
                // dequeues.
                m_SemRead.Release(1);
                m_Queue.Enqueue(elem);
            }
        }
        public T Dequeue() {
            T elem;
            m_SemRead.WaitOne();
            lock (m_LockObj) {
                m_SemWrite.Release(1);
                elem = m_Queue.Dequeue();
            }
            return elem;
        }
        public int Count {
            get {
                int count;
                lock (m_LockObj) { count = m_Queue.Count; }
                return count;
            }
        }
    }
}
