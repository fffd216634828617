/*
 * Drives a Spine SkeletonAnimation through a HeroState enum. Play maps each state to an animation
 * name, and PlayAnimation applies it. The Complete callback, subscribed while the component is
 * enabled, sends most finished one-shot animations back to IDLE, chains yun_1 into YUN_2 and
 * disables the skeleton after death animations. Hs reports the last state passed to Play.
 */
using System.Linq;
using Spine;
using UnityEngine;

namespace Venus
{
    public class AnimatorBase : MonoBehaviour
    {
        private SkeletonAnimation _ar;
        private HeroState hs;
        private int countExc = 0;
        /// <summary>
        /// Looks on this object first, then on its children, and caches the result; later calls
        /// reuse the cached component until it becomes null.
        /// </summary>
        public SkeletonAnimation ar
        {
            get
            {
                if (_ar == null)
                {
                    _ar = GetComponent<SkeletonAnimation>();
                    if (_ar == null )
                    {
                        _ar = GetComponentInChildren<SkeletonAnimation>();
                    }
                }
                return _ar;
            }
        }

        public HeroState Hs
        {
            get { return hs; }
        }

        /// <summary>
        /// Resets the recorded state to NONE before playing, then makes sure the skeleton is
        /// enabled.
        /// </summary>
        public void Init(HeroState ast)
        {
            hs = HeroState.NONE;
            Play(ast);

            ar.enabled = true;
            
        }

        /// <summary>
        /// Subscribing on enable and unsubscribing on disable keeps the handler from being added
        /// twice when the object is toggled.
        /// </summary>
        void OnEnable()
        {
            ar.state.Complete += StateOnComplete;
        }

        public void OnDisable()
        {
            ar.state.Complete -= StateOnComplete;
        }

        private void StateOnEvent(Spine.AnimationState state, int trackIndex, Spine.Event @event)
        {
            if (@event.Data.name.Contains("attack"))
            {
                
            }
            else if (@event.Data.name.Contains("died"))
            {
                Died();
            }
        }

        /// <summary>
        /// The string form of the finished state is matched against animation names. Order matters
        /// here: names containing "died" are caught before the "tiao" test. Unmatched names such as
        /// "stay" or "in" trigger nothing.
        /// </summary>
        private void StateOnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            string sn = state.ToString();
            
            if (sn == "attack")
            {
                Play(HeroState.IDLE);
            }
            else if (sn == "byattack")
            {
                Play(HeroState.IDLE);
            }
            else if (sn.Contains("died") ||  sn =="xiaoguaidead1")
            {
                Died();
            }
            else if (sn.Contains("tiao") && !name.Contains("Mao"))
            {
                Play(HeroState.IDLE);
            }
            else if (sn == "out")
            {
                Play(HeroState.IDLE);
            }
            else if (sn.Contains("yun_1"))
            {
                Play(HeroState.YUN_2);
            }
            else if (sn.Contains("fangyu"))
            {
                Play(HeroState.IDLE);
            }
            else if (sn.Contains("yun1_1"))
            {
                Play(HeroState.IDLE);
            }
            else if (sn.Contains("diaoluo"))
            {
                Play(HeroState.IDLE);
            }
            else if (sn == "move")
            {
                Play(HeroState.IDLE);
            }
        }

        /// <summary>
        /// States without a case, such as NONE, play nothing but are still recorded in hs.
        /// </summary>
        public virtual void Play(HeroState ast)
        {
            switch (ast)
            {
                case HeroState.IDLE:
                    PlayAnimation("stay");
                    break;
                case HeroState.ATTACK:
                    PlayAnimation("attack");
                    break;
                case HeroState.BYATTACK:
                    PlayAnimation("byattack");
                    break;
                case HeroState.Died:
                    PlayAnimation("died");
                    break;
                case HeroState.MOVE:
                    PlayAnimation("tiao");
                    break;
                case HeroState.YUN:
                    PlayAnimation("yun_1");
                    break;
                case HeroState.YUN_2:
                    PlayAnimation("yun_2");
                    break;
                case HeroState.PROVOKE:
                    PlayAnimation("provoke");
                    break;
                case HeroState.Tiao:
                    PlayAnimation("tiao");
                    break;
                case HeroState.FangYu:
                    PlayAnimation("fangyu");
                    break;
                case HeroState.Yun_Back:
                    PlayAnimation("yun1_1");
                    break;
                case HeroState.DiaoLuo:
                    PlayAnimation("diaoluo");
                    break;
                case HeroState.IN:
                    PlayAnimation("in");
                    break;
                case HeroState.OUT:
                    PlayAnimation("out");
                    break;
                case HeroState.YUN_3:
                    PlayAnimation("yun");
                    break;
                case HeroState.ZBMove:
                    PlayAnimation("move");
                    break;
                case HeroState.DIEDXG:
                    PlayAnimation("xiaoguaidead1");
                    break;
            }
            hs = ast;
        }

        void PlayDied()
        {
            
        }

        /// <summary>
        /// Resetting to the setup pose first stops bones from the previous animation leaking into
        /// the new one.
        /// </summary>
        public void  PlayAnimation(string name_)
        {
            
            try
            {
                ar.Skeleton.SetToSetupPose();
                ar.AnimationName = name_;
                countExc = 0;
            }
            catch (System.Exception exc)
            {
                Debug.LogWarning("spine error = " + exc.Message);
                countExc++;
                if(countExc <= 5)
                {
                    this.Play(HeroState.IDLE);
                }
            }
           
        }

        /// <summary>
        /// Disabling the SkeletonAnimation stops it updating, which freezes the final frame.
        /// </summary>
        public void Died()
        {
            ar.enabled = false;
        }


    }

}
