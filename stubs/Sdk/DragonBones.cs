// Stand-in for the DragonBones Unity runtime: an armature whose animation calls do nothing.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        private readonly Armature _armature = new Armature();

        public Armature armature
        {
            get { return _armature; }
        }
    }

    public class Armature
    {
        private readonly Animation _animation = new Animation();

        public Animation animation
        {
            get { return _animation; }
        }
    }

    public class Animation
    {
        public void Play(string animationName, int playTimes)
        {
        }
    }
}
