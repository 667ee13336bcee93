/*
 * Wraps Monitor enter, wait, pulse and exit on a target object in a disposable handle that also
 * keeps timing and contention statistics. Create builds the handle, finds or makes the LockGroup
 * shared by every handle on the same target, and enters the lock before returning it. The groups
 * sit in a ConditionalWeakTable, so a group lives only as long as its target. Each handle owns a
 * LockRecord for the creating thread whose state and timestamp change at enter, wait, re-enter and
 * release. Before each change a clone is passed with the group to the optional callbacks, and
 * Dispose exits the lock only if it was entered.
 */
using IXLAVO.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Utilities
{
	//用法：using(var sc = MonitorLock.Create(this)){...}
	//逻辑：会记录等待锁的时间，如果超过预设的毫秒数就会打印线程堆栈
	public class MonitorLock:object,IDisposable
	{
		#region 初始化，资源+计数
		/// <summary>
		/// The record captures the calling thread, and SimpleEnter later registers it under that
		/// thread's id. GetValue runs its factory only when the target has no group yet, so the
		/// name given is kept from the first handle on that target.
		/// </summary>
		private MonitorLock(object target,string lockName)
		{
			this._LockName=lockName;
			this._Target=target ?? throw new ArgumentNullException();
			this.currentThreadMonitorState=new LockRecord(Thread.CurrentThread,lockName);
			LockGroup ret;
			if(PerformanceMetaBags.TryGetValue(_Target,out ret)==false)
			{
				ret=PerformanceMetaBags.GetValue(_Target,_=>new LockGroup(){Name=lockName});
			}
			_PerformanceMetaBag=ret;
		}
		private static ConditionalWeakTable<object,LockGroup> PerformanceMetaBags=new ConditionalWeakTable<object,LockGroup>();
		/// <summary>
		/// Builds a callback that logs only when the snapshot's state lasted at least thresholdMs.
		/// With 1000, a record 1500 ms old is logged and one 999 ms old is skipped. The snapshot
		/// carries the timestamp from before the state change, so on exit it measures hold time.
		/// The stack trace skips three frames and has no file info.
		/// </summary>
		public static readonly Func<LogLevel,int,string,Action<LockRecord,LockGroup>> logActionFactory=(level,thresholdMs,prefix)=>(record,group)=>
		{
			if(record.ElapsedMs<thresholdMs)return;
			string ms=new System.Diagnostics.StackTrace(3,false).ToString();
			Log.Write(level,prefix+record.Describe()+";"+Environment.NewLine+
			$"竞争锁的线程数:{group.ContentionCount}"+
			$"\n可能发生问题:{group.WaitingPoolCount}"+
			$"\n{ms}");
		};
		/// <summary>
		/// The target's hash code is appended to the name, so "q" becomes "q_target.HashCode:" plus
		/// the code. Only the exit and wait callbacks are set here, and both log.
		/// </summary>
		public static MonitorLock Create(object target,string lockName=null,LogLevel minLevel=LogLevel.Debug,int minimumActivityMilliseconds=1000)
		{
			lockName = (lockName ?? "") + $"_target.HashCode:{target.GetHashCode()}";

			var ret=new MonitorLock(target,lockName
			){OnExited=logActionFactory(minLevel,minimumActivityMilliseconds,"@Exited-----临界资源:")};
			ret.OnWaitCalled=logActionFactory(minLevel,minimumActivityMilliseconds,"@已经有线程在阻塞中:");
			ret.SimpleEnter();
			return ret;
		}
		/// <summary>
		/// Any callback may be null, since each one is invoked with ?.
		/// </summary>
		public static MonitorLock Create(object target,string lockName,Action<LockRecord,LockGroup> onLockEntered,Action<LockRecord,LockGroup> onExited,Action<LockRecord,LockGroup> onWaitCalled,Action<LockRecord,LockGroup> onReEnterdLock)
		{
			lockName = (lockName ?? "") + $"_target.HashCode:{target.GetHashCode()}";
			var ret=new MonitorLock(target,lockName)
			{OnLockEntered=onLockEntered,OnExited=onExited,OnWaitCalled=onWaitCalled,OnReEnterdLock=onReEnterdLock};
			ret.SimpleEnter();
			return ret;
		}
		#endregion

		#region 持有对象成员
		private object _Target { get; set; }
		private LockGroup _PerformanceMetaBag { get; set; }
		private string _LockName { get; set; }
		private LockRecord currentThreadMonitorState;
		private bool _isLockHeld;
		#endregion
		#region 性能日志,目前只是线程容器对应的性能日志
		/// <summary>
		/// Returns a copy, so later state changes to the live record do not show in it.
		/// </summary>
		public LockRecord CurrentRecord{get{return currentThreadMonitorState.Clone();}}
		public Action<LockRecord,LockGroup> OnLockEntered{get;set;}
		public Action<LockRecord,LockGroup> OnExited{get;set;}
		public Action<LockRecord,LockGroup> OnWaitCalled{get;set;}
		public Action<LockRecord,LockGroup> OnReEnterdLock{get;set;}
		#endregion

		#region //Enter+出让(Wait/Pulse)+释放资源(using=>finally)
		/// <summary>
		/// Monitor is re-entrant, so one thread may nest handles on the same target. The inner
		/// TryAdd then fails, the record is marked redundant, and it leaves the contention counter
		/// alone. This keeps a thread from being counted twice.
		/// </summary>
		private void SimpleEnter()
		{
			if(!_PerformanceMetaBag.MapTidToPerformanceMeta.TryAdd(currentThreadMonitorState.ManagedThreadId,currentThreadMonitorState)) currentThreadMonitorState.IsRedundant=true;

			if(currentThreadMonitorState.IsRedundant==false) Interlocked.Increment(ref _PerformanceMetaBag.contentionCount);//进入锁前先增加等待计数器

			// The ref flag becomes true only once the lock is acquired, and Dispose depends on it.
			Monitor.Enter(_Target,ref _isLockHeld);
			// This snapshot is still Pending with the creation timestamp, so OnLockEntered sees
			// how long acquiring took.
			var meta=currentThreadMonitorState.Clone();

			currentThreadMonitorState.MarkEntered();

			if(currentThreadMonitorState.IsRedundant==false) Interlocked.Decrement(ref _PerformanceMetaBag.contentionCount);
			OnLockEntered?.Invoke(meta,_PerformanceMetaBag);
		}
		#region 主动等待方式,用场景:Poper線程从FIFO結構Remove
		/// <summary>
		/// wait:主动出让锁，直到被Pulse或超时后重新获取锁
		/// </summary>
		public bool Wait(TimeSpan timeout)=>When_Wait(()=>Monitor.Wait(_Target,timeout));

		public bool Wait(int millisecondsTimeout)=>When_Wait(()=>Monitor.Wait(_Target,millisecondsTimeout));
		/// <summary>
		/// The caller must hold the lock, because Monitor.Wait needs it. The first snapshot shows
		/// the hold time before waiting. The second shows the Waiting state and its duration, taken
		/// after the lock is reacquired. WaitingPoolCount changes only while the lock is held.
		/// </summary>
		private bool When_Wait(Func<bool> action)
		{
			var meta=currentThreadMonitorState.Clone();
			currentThreadMonitorState.MarkWaiting();
			_PerformanceMetaBag.WaitingPoolCount++;
			OnWaitCalled?.Invoke(meta,_PerformanceMetaBag);
			// Returns false if the timeout passed before a pulse, but the lock is reacquired
			// either way.
			var curRet=action.Invoke();
			_PerformanceMetaBag.WaitingPoolCount--;
			meta=currentThreadMonitorState.Clone();
			currentThreadMonitorState.MarkEntered();

			OnReEnterdLock?.Invoke(meta,_PerformanceMetaBag);
			return curRet;
		}
		#endregion
		#region 发信号给等待队列[中的任意下一个|全部]线程
		/// <summary>
		/// Like Monitor.Pulse, this must be called while holding the lock on the target.
		/// </summary>
		public void Pulse()
		{
			Monitor.Pulse(_Target);
		}
		public void PulseAll()
		{
			Monitor.PulseAll(_Target);
		}
		#endregion

		#region 释放锁
		/// <summary>
		/// The flag is cleared before Exit, so a second Dispose does nothing. OnExited runs after
		/// Exit, outside the lock.
		/// </summary>
		private void when_lockquit()
		{
			if(_isLockHeld)
			{
				var meta=currentThreadMonitorState.Clone();
				currentThreadMonitorState.MarkReleased();
				_isLockHeld=false;
				Monitor.Exit(_Target);

				OnExited?.Invoke(meta,_PerformanceMetaBag);
				this._PerformanceMetaBag.MapTidToPerformanceMeta.TryRemove(currentThreadMonitorState.ManagedThreadId,out LockRecord _);//必须将前面的Invoke做完，所以放在下面
			}
		}
		#endregion
		#region IDispose=>释放资源
		public void Dispose()=>when_lockquit();
		#endregion
		#endregion

		#region 性能日志
		/// <summary>
		/// Per-thread snapshot of lock state plus the time of the last change. MarkReleased does
		/// not refresh the time, so elapsed time after release still counts from the last enter.
		/// </summary>
		public class LockRecord
		{
			internal LockRecord(Thread thread,string lockName)
			{
				this.LockName=lockName;
				this.ManagedThreadId=thread.ManagedThreadId;
				this.ThreadName=thread.Name;
				this.Thread=thread;
				RefreshTimestamp();
			}
			#region LockRecord成员
			public string LockName { get; private set; }
			public int ManagedThreadId { get; private set; }
			public string ThreadName { get; private set; }
			public Thread Thread { get; private set; }
			public LockState MonitorState { get; private set; } = LockState.Pending;
			public long TimeStampMS { get; private set; }
			public bool IsRedundant { get; internal set; }
			#endregion
			#region 状态管理
			internal void MarkWaiting()
			{
				MonitorState=LockState.Waiting;
				RefreshTimestamp();
			}
			internal void MarkEntered()
			{
				MonitorState=LockState.Acquired;
				RefreshTimestamp();
			}
			internal void MarkReleased()
			{
				MonitorState=LockState.Released;
			}
			internal void RefreshTimestamp()
			{
				TimeStampMS=TickTime.Now.TickCount;
			}
			#endregion
			#region 计算性能
			/// <summary>
			/// 当前进行状态的持续时间
			/// </summary>
			public long ElapsedMs { get { return TickTime.Now.TickCount - TimeStampMS; } }
			public TimeSpan Elapsed { get { return TimeSpan.FromMilliseconds(ElapsedMs); } }
			#region ToString
			/// <summary>
			/// Joins these parts: a redundant marker, the thread name and id, an OS-wait marker
			/// when the thread is in WaitSleepJoin, the state text, and the elapsed time. Released
			/// and any unlisted state share one text.
			/// </summary>
			public string Describe()
			{
				var needAppend=$"ManagedThreadId:{ThreadName}{ManagedThreadId}";
				var s2=$"[枚举状态:{MonitorState}]";
				switch(MonitorState)
				{
					case LockState.Acquired:
						s2=$"[线程{LockName}:已经申请到锁资源,进入锁临界区]";
						break;
					case LockState.Pending:
						s2=$"[线程{LockName}:正在申请锁资源,尚未进入锁临界区]";
						break;
					case LockState.Waiting:
						s2=$"[线程{LockName}:主动出让对锁的占有,线程状态变更为Monitor.Wait运行状态]";
						break;
					case LockState.Released:
					default:
						s2=$"[线程{LockName}:surrender锁 失去获取锁临界区的资质]";
						break;
				}
				var os=(Thread.ThreadState &System.Threading.ThreadState.WaitSleepJoin)==0 ? "" : "[还可能停留在os级别]-";
				string perf=$"[lockSpan:{CommonHelpers.ToReadableString(Elapsed)}ms]";
				var co=IsRedundant?"[Redundant]":"";
				var  ret=co+needAppend+os +"," +s2+  ","+perf;
				return ret;
			}
			#endregion
			#endregion
			#region 对象拷贝
			/// <summary>
			/// The constructor stamps the current time, but the initializer then puts back the
			/// original timestamp and state.
			/// </summary>
			public LockRecord Clone()=>new LockRecord(Thread,LockName){ MonitorState = MonitorState, TimeStampMS  = TimeStampMS,IsRedundant=this.IsRedundant  };
			#endregion
			#region 枚举
			public enum LockState
			{
				/// <summary>
				/// 从锁临界区释放,
				/// 用using语法时会自动完毕
				/// </summary>
				Released = 0,

				/// <summary>
				/// 正在申请锁，尚未进入锁临界区
				/// </summary>
				Pending = 1,

				/// <summary>
				/// 进入锁临界区，
				/// 包括Wait之后重新获取锁
				/// </summary>
				Acquired = 2,

				/// <summary>
				/// 出让执行权
				/// 等同调用Monitor.Wait
				/// </summary>
				Waiting = 3
			}
			#endregion
		}
		/// <summary>
		/// One per target, shared by all its handles. ContentionCount reads the counter atomically
		/// through CompareExchange with equal values. Records gives clones, so callers cannot see
		/// later changes.
		/// </summary>
		public class LockGroup
		{
			private ConcurrentDictionary<int,LockRecord> _threadPerformanceMetas = new ConcurrentDictionary<int,LockRecord>();
			internal ConcurrentDictionary<int,LockRecord> MapTidToPerformanceMeta
			{
				get { return _threadPerformanceMetas; }
				private set { _threadPerformanceMetas = value; }
			}
			internal int contentionCount;
			/// <summary>
			/// 统计等待的次数
			/// </summary>
			private int _waitingLockerLogicCount;


			#region 对外属性->Name[获取原子的Count|获取性能日志]
			public string Name {get;set;}
			/// <summary>
			/// 当前正在等待进入锁的线程数
			/// </summary>
			public int ContentionCount { get { return Interlocked.CompareExchange(ref contentionCount,0,0); } }

			/// <summary>
			/// 调用Wait而处于等待池中的线程数
			/// </summary>
			public int WaitingPoolCount { get { return _waitingLockerLogicCount;} 
				internal set { _waitingLockerLogicCount = value; } }

			/// <summary>
			/// 当前锁内容器的性能日志快照
			/// </summary>
			public IEnumerable<LockRecord> Records { get { return _threadPerformanceMetas.Values.Select(c=>c.Clone()); } }
			#endregion
		}
			   #endregion
	}

}
