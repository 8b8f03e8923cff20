/*
 * An attachable effect with up to three animated stages (birth, stand and death), each cloned from
 * a prefab under this object in Awake. Play starts the birth stage, Update moves to the stand
 * stage once birth stops playing, and PlayDeath swaps stand for death. When death finishes, the
 * state returns to NonState, particles are cleared and any handlers added with
 * SetTempOnDeathHandler run once. Each stage can play a matching XAudio slot unless muted, and
 * StopAll or Detach hand the effect back to the sfx manager.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ProjectX/SystemModule/XSFX")]
public class XSFX : XAttachedItem
{
	public Animation m_birthSFX;
	public Animation m_standSFX;
	public Animation m_deathSFX;
	
	/// <summary>
	/// These scene instances of the stages are what gets played and cleaned up; after Awake the
	/// prefab fields are only read for null checks.
	/// </summary>
	private Animation _m_birthSFX;
	private Animation _m_standSFX;
	private Animation _m_deathSFX;
	private XAudio _m_audio;
	
	private SFXState _m_state = SFXState.NonState;
	private bool _m_mute = false;
	/// <summary>
	/// Speed from the last Play call, reused when the stand and death stages start.
	/// </summary>
	private float _m_speed = 1.0f;
	private Color _m_color = Color.white;
	public delegate void OnDeathHandler(XSFX sfx);
	private OnDeathHandler _m_onDeathHandler;

	private List<ParticleEmitter> _m_particleEmitterList = new List<ParticleEmitter>();

	public SFXState state
	{
		get { return _m_state; }
	}
	
	public bool mute
	{
		get { return _m_mute; }
		set { _m_mute = value; }
	}

	public Color color
	{
		get
		{
			return _m_color;
		}
		set
		{
			// Tints the first ParticleSystem found in each stage through its material's _TintColor
			// property.
			if (_m_birthSFX != null)
			{
				ParticleSystem ps = _m_birthSFX.GetComponentInChildren<ParticleSystem>();
				if (ps != null)
				{
					ps.renderer.material.SetColor("_TintColor", value);
				}
			}
			if (_m_standSFX != null)
			{
				ParticleSystem ps = _m_standSFX.GetComponentInChildren<ParticleSystem>();
				if (ps != null)
				{
					ps.renderer.material.SetColor("_TintColor", value);
				}
			}
			if (_m_deathSFX != null)
			{
				ParticleSystem ps = _m_deathSFX.GetComponentInChildren<ParticleSystem>();
				if (ps != null)
				{
					ps.renderer.material.SetColor("_TintColor", value);
				}
			}
			_m_color = value;
		}
	}

	public void SetTempOnDeathHandler(OnDeathHandler dele)
	{
		// Handlers accumulate with +=, and all of them are dropped after the next death stage
		// completes.
		_m_onDeathHandler += dele;
	}

	public bool isPlaying
	{
		get
		{
			if (_m_birthSFX != null && _m_birthSFX.isPlaying)
			{
				return true;
			}
			if (_m_standSFX != null && _m_standSFX.isPlaying)
			{
				return true;
			}
			if (_m_deathSFX != null && _m_deathSFX.isPlaying)
			{
				return true;
			}
			
			return false;
		}
	}
	
	public void Play(float speed)
	{
		_m_speed = speed;
		if (m_birthSFX != null)
		{
			_m_birthSFX.gameObject.SetActiveRecursively(true);
			// Speed is set on the state of the stage's default clip before playing it.
			_m_birthSFX[_m_birthSFX.clip.name].speed = _m_speed;
			_m_birthSFX.Play();
			if (_m_audio != null && !_m_mute)
			{
				_m_audio.PlayWithIndex((int)SFXSlot.BirthSlot);
			}
		}
		// BirthState is set even without a birth stage, and Update then moves straight to the
		// stand stage on the next frame.
		_m_state = SFXState.BirthState;
	}
	
	public void PlayDeath()
	{
		if (_m_standSFX != null)
		{
			_m_standSFX.Stop();
			_m_standSFX.gameObject.SetActiveRecursively(false);
		}
		
		_m_state = SFXState.DeathState;
		if (_m_deathSFX != null)
		{
			_m_deathSFX.gameObject.SetActiveRecursively(true);
			_m_deathSFX[_m_deathSFX.clip.name].speed = _m_speed;
			_m_deathSFX.Play();
			if (_m_audio != null && !_m_mute)
			{
				_m_audio.PlayWithIndex((int)SFXSlot.DeathSlot);
			}
		}
	}
	
	public void StopAll()
	{
		_m_state = SFXState.NonState;
		
		if (_m_birthSFX != null)
		{
			_m_birthSFX.Stop();
			_m_birthSFX.gameObject.SetActiveRecursively(false);
		}
		if (_m_standSFX != null)
		{
			_m_standSFX.Stop();
			_m_standSFX.gameObject.SetActiveRecursively(false);
		}
		if (_m_deathSFX != null)
		{
			_m_deathSFX.Stop();
			_m_deathSFX.gameObject.SetActiveRecursively(false);
		}

		ResetParticles();

		XMain.instance.sfxManager.Delete(this);
	}
	
	public override void Detach()
	{
		XMain.instance.sfxManager.Delete(this);
	}
	
	// Use this for initialization
	protected void Awake()
	{
		if (m_birthSFX != null)
		{
			// Each prefab stage is cloned, parented under this object and kept inactive until its
			// turn.
			_m_birthSFX = Instantiate(m_birthSFX) as Animation;
			_m_birthSFX.transform.parent = transform;
			_m_birthSFX.gameObject.SetActiveRecursively(false);

			// Emitters are gathered once here so ResetParticles can clear them later.
			GetParticleEmitters(_m_birthSFX.transform);
		}

		if (m_standSFX != null)
		{
			_m_standSFX = Instantiate(m_standSFX) as Animation;
			_m_standSFX.transform.parent = transform;
			_m_standSFX.gameObject.SetActiveRecursively(false);
			
			GetParticleEmitters(_m_standSFX.transform);
		}

		if (m_deathSFX != null)
		{
			_m_deathSFX = Instantiate(m_deathSFX) as Animation;
			_m_deathSFX.transform.parent = transform;
			_m_deathSFX.gameObject.SetActiveRecursively(false);

			GetParticleEmitters(_m_deathSFX.transform);
		}

		_m_audio = GetComponent<XAudio>();
	}
	
	// Update is called once per frame
	protected void Update()
	{
		// Birth to stand: when the birth stage stops playing, or there is none, the stand stage
		// starts with its audio slot.
		if (_m_state == SFXState.BirthState)
		{
			if (_m_birthSFX != null)
			{
				if (!_m_birthSFX.isPlaying)
				{
					_m_birthSFX.gameObject.SetActiveRecursively(false);
					
					if (m_standSFX != null)
					{
						_m_standSFX.gameObject.SetActiveRecursively(true);
						_m_standSFX[_m_standSFX.clip.name].speed = _m_speed;
						_m_standSFX.Play();
						if (_m_audio != null && !_m_mute)
						{
							_m_audio.PlayWithIndex((int)SFXSlot.StandSlot);
						}
					}
					_m_state = SFXState.StandState;
				}
			}
			else
			{
				if (m_standSFX != null)
				{
					_m_standSFX.gameObject.SetActiveRecursively(true);
					_m_standSFX[_m_standSFX.clip.name].speed = _m_speed;
					_m_standSFX.Play();
					if (_m_audio != null && !_m_mute)
					{
						_m_audio.PlayWithIndex((int)SFXSlot.StandSlot);
					}
				}
				_m_state = SFXState.StandState;
			}
		}
		else if (_m_state == SFXState.StandState)
		{
			// When effect animation is not set loop. If it's against, comment below three lines.
			if (m_standSFX == null && _m_deathSFX == null)
			{
				// Without a stand or a death stage, the effect is returned to the manager as soon
				// as it reaches the stand state.
				XMain.instance.sfxManager.Delete(this);
			}
		}
		else if (_m_state == SFXState.DeathState)
		{
			// The death handlers fire once, after the death stage finishes or at once if there is
			// none, and are then cleared so a reused effect does not call them again.
			if (_m_deathSFX != null)
			{
				if (!_m_deathSFX.isPlaying)
				{
					_m_deathSFX.gameObject.SetActiveRecursively(false);
					
					_m_state = SFXState.NonState;

					ResetParticles();

					if (_m_onDeathHandler != null)
					{
						_m_onDeathHandler(this);
					}
					_m_onDeathHandler = null;
				}
			}
			else
			{
				_m_state = SFXState.NonState;
				if (_m_onDeathHandler != null)
				{
					_m_onDeathHandler(this);
				}
				_m_onDeathHandler = null;
			}
		}
	}

	protected void OnEnable()
	{
		// Re-enabling an effect clears any mute left from earlier use.
		mute = false;
	}

	protected void OnDestroy()
	{
		// The cloned stages are destroyed along with this object.
		_m_particleEmitterList.Clear();
		if (_m_birthSFX != null)
		{
			Destroy(_m_birthSFX.gameObject);
		}
		if (_m_standSFX != null)
		{
			Destroy(_m_standSFX.gameObject);
		}
		if (_m_deathSFX != null)
		{
			Destroy(_m_deathSFX.gameObject);
		}
	}

	private void GetParticleEmitters(Transform obj)
	{
		// The search is depth-first, with children searched before the node itself, so nested
		// emitters are listed before their parents.
		for (int i = 0; i < obj.childCount; i++)
		{
			Transform child = obj.GetChild(i);
			GetParticleEmitters(child);
		}

		ParticleEmitter pe = obj.GetComponent<ParticleEmitter>();
		if (pe != null)
		{
			_m_particleEmitterList.Add(pe);
		}
	}

	private void ResetParticles()
	{
		for (int i = 0; i < _m_particleEmitterList.Count; i++)
		{
			_m_particleEmitterList[i].ClearParticles();
		}
	}
}
