using System.Collections;
using System;
using UnityEngine.Events;
using UnityEngine;



namespace OBRORIO
{
	[AddComponentMenu("OBRORIO/Action/OBRORIO_AnimatonEvent")]
	public class OBRORIO_AnimatonEvent : MonoBehaviour
	{
		#region 基本参数

		/// <summary>
		/// 动画播放器
		/// </summary>
		[SerializeField] private Animator ator;

		/// <summary>
		/// 获取动画播放器
		/// </summary>
		public Animator Ator
		{
			get
			{
				if(!ator)
					ator = GetComponent<Animator>();
				return ator;
			}
		}

		/// <summary>
		///  动画层序列
		/// </summary>
		public int LayerIndex;

		/// <summary>
		/// 计算播放次数
		/// </summary>
		public int PlayCount => (int) StateInfo.normalizedTime;

		/// <summary>
		/// 当前时间戳
		/// </summary>
		public double NormalTime => StateInfo.normalizedTime;

		/// <summary>
		/// 是否开始加载动画播放
		/// </summary>
		private bool isAwake;

		/// <summary>
		/// 循环播放
		/// </summary>
		public bool IsLoop;

		/// <summary>
		/// 允许加载时播放
		/// </summary>
		public bool OnWakePlay;

		/// <summary>
		/// 当前动画播放进度
		/// </summary>
		public float CurrentSchedule
		{
			get
			{
				// A non-looping clip that has played past its end reports 1. Otherwise only the
				// fractional part is kept. Example: normalizedTime 2.3 gives 0.3.
				if(NormalTime > 1 && !IsLoop )
				{
					currentSchedule = 1;
				}
				else
				{
					float playCount = PlayCount;
					currentSchedule = (float) (NormalTime - playCount);
				}

				return currentSchedule;
			}
		}


		/// <summary>
		/// 当前动画播放的单独播放进度
		/// </summary>
		private float currentSchedule;

		/// <summary>
		/// 获取剪辑帧率
		/// </summary>
		public float ClipFPS => Ator.GetCurrentAnimatorClipInfo(LayerIndex)[0].clip.frameRate;

		/// <summary>
		/// 获取动画当前帧
		/// </summary>
		public float CurrentFrame => CurrentSchedule * StateInfo.length * StateInfo.speed *  ClipFPS;
		
		/// <summary>
		/// 动画播放状态信息
		/// </summary>
		public AnimatorStateInfo StateInfo => Ator.GetCurrentAnimatorStateInfo(LayerIndex);

		/// <summary>
		/// 动画剪辑开始时激活
		/// </summary>
		public UnityEvent OnClipStart;

		/// <summary>
		/// 动画剪辑结束时激活
		/// </summary>
		public UnityEvent OnClipEnd;

		/// <summary>
		/// 是否播放
		/// </summary>
		private bool isPlay;

		/// <summary>
		/// 设置是否播放
		/// </summary>
		private bool IsPlay
		{
			get { return isPlay; }
			set
			{
				// Events fire only on a change of state. Setting the same value twice raises
				// nothing.
				if(!isPlay && value == true)
				{
					On_ClipStart();
				}

				if(isPlay && value == false)
				{
					On_ClipEnd();
				}

				isPlay = value;
			}
		}

		/// <summary>
		/// 是否正在播放:
		/// </summary>
		public bool IsPlaying => IsPlay;

		/// <summary>
		/// 速度备份
		/// </summary>
		private float speed;

		#endregion

		#region Unity 系统函数


		private void Awake()
		{
			if(!(bool) ator)
				ator = GetComponent<Animator>();
			
			isAwake = true;

			// Taken before any Pause so that Play can restore the authored speed.
			speed = Ator.speed;
			
			if(OnWakePlay)
			{
				RePlay();
			}

			else
			{
				// Keeps the animator stopped until Play or RePlay is called.
				Ator.enabled = false;
			}
		}

		private void OnEnable()
		{
			// The isAwake check stops the first OnEnable from restarting the clip before Awake has
			// set things up.
			if(Ator.enabled && isAwake)
			{
				RePlay();
			}
		}

		/// <summary>
		/// 数据刷新函数
		/// </summary>
		private void Update()
		{
			// For a looping clip, progress wraps below 1, so this end check seldom succeeds.
			if(IsPlay && CurrentSchedule >= 1f)
			{
				IsPlay = false;
			}
		}

		#endregion

		#region 播放控制:UnActiveGameObject

		/// <summary>
		/// 失活该物体
		/// </summary>
		public void UnActiveGameObject()
		{
			gameObject.SetActive(false);
		}
		
		/// <summary>
		/// 播放
		/// </summary>
		public void Play()
		{
			if(Ator)
			{
				Ator.enabled = true;
				// Resumes at the speed saved by Pause, or at the speed captured in Awake.
				Ator.speed = speed;
				IsPlay = true;
			}
		}

		/// <summary>
		/// 暂定
		/// </summary>
		public void Pause()
		{
			if(Ator)
			{
				// The speed is saved before being zeroed. Pausing twice in a row keeps the
				// speed saved by the first Pause.
				if(Ator.speed != 0f)
					speed = Ator.speed;
				Ator.speed = 0f;
			}
		}

		/// <summary>
		/// 播放 Clip 默认播放 长度 0
		/// </summary>
		public void RePlay()
		{
			if(Ator)
			{
				// A transition time of 0 restarts the current state instantly from the beginning.
				Ator.CrossFade(StateInfo.shortNameHash, 0, LayerIndex, 0f);
				Play();
			}
		}

		/// <summary>
		/// 播放 Clip 并指定归一化时间
		/// </summary>
		/// <param name="_normalizedTime">归一化时间</param>
		public void RePlay(float _normalizedTime)
		{
			if(Ator)
			{
				Ator.CrossFade(StateInfo.shortNameHash, 0, LayerIndex, _normalizedTime);
				Play();
			}
		}

		public void RePlay(float _normalizedTime,Action _action)
		{
			RePlay(_normalizedTime);
			if(_action != null)
			{
				StartCoroutine(WiatStop(_action));
			}
		}
		
		IEnumerator WiatStop(Action _action)
		{
			// Waits one frame first so that the IsPlay set by RePlay is seen before polling
			// starts.
			yield return new WaitForEndOfFrame();
			while(IsPlay)
			{
				yield return new WaitForEndOfFrame();
			}
            
			if(_action != null) _action();
		}
		#endregion

		#region 播放回调函数

		private void On_ClipStart()
		{
			OnClipStart.Invoke();
			isPlay = true;
		}

		private void On_ClipEnd()
		{
			OnClipEnd.Invoke();
			isPlay = false;
		}

		#endregion
	}
}
