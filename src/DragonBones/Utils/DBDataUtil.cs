/*
 * Converts DragonBones armature and animation data from global, armature-space transforms into
 * parent-relative offsets. TransformArmatureData rewrites each bone's setup Transform relative to
 * its parent. TransformAnimationData turns every frame of each bone timeline into an offset from
 * that setup pose and from the timeline's first frame, sampling the parent's timeline through
 * GetTimelineTransform. Frames subtract boneData.Transform, so their result depends on whether the
 * armature pass ran first. AddHideTimeline gives bones without a timeline a placeholder one.
 */
using System;
using System.Collections.Generic;
using Com.Viperstudio.Geom;
using DragonBones;
using DragonBones.Objects;

namespace DragonBones.Utils
{
    public class DBDataUtil
    {
        /// <summary>
        /// Bones with no parent, or whose parent name is not found, keep their Transform unchanged.
        /// Each bone works from its parent's Global, not the parent's rewritten Transform, so bones
        /// need no parent-first order.
        /// </summary>
        public static void TransformArmatureData(ArmatureData armatureData)
        {
            List<BoneData> boneList = armatureData.BoneDataList;
            int i = boneList.Count;
            while (i-- > 0)
            {
                BoneData boneData = boneList[i];
                if (boneData.Parent != null)
                {
                    BoneData parentData = armatureData.GetBoneData(boneData.Parent);
                    if (parentData != null)
                    {
                        boneData.Transform.Copy(boneData.Global);
                        TransformUtil.TransformPointWithParent(boneData.Transform, parentData.Global);
                    }
                }
            }
        }

        public static void transformArmatureDataAnimations(ArmatureData armatureData)
        {
            List<AnimationData> animationList = armatureData.AnimationDataList;
            int i = animationList.Count;
            while (i-- > 0)
            {
                TransformAnimationData(animationList[i], armatureData);
            }
        }

        /// <summary>
        /// Only the default skin (GetSkinData(null)) supplies slot z-orders, and bones with no
        /// timeline in this animation are skipped. Each frame ends up as its local pose minus the
        /// bone's setup pose minus the timeline's first-frame pose, with skew unwrapped so tweens
        /// turn the intended way.
        /// </summary>
        public static void TransformAnimationData(AnimationData animationData, ArmatureData armatureData)
        {
            SkinData skinData = armatureData.GetSkinData(null);
            List<BoneData> boneList = armatureData.BoneDataList;
            List<SlotData> slotList = skinData.SlotDataList;
            int i = boneList.Count;
            while (i-- > 0)
            {
                BoneData boneData = boneList[i];
                TransformTimeline timeline = animationData.GetTimeline(boneData.Name);
                if (timeline == null)
                {
                    continue;
                }

                // Only the first slot attached to this bone gives the z-order base; later slots on
                // the same bone are ignored.
                SlotData slotData = null;
                foreach (SlotData slot in slotList)
                {
                    if (slot.Parent == boneData.Name)
                    {
                        slotData = slot;
                        break;
                    }
                }

                // A parent bone with no timeline in this animation leaves this null, and its
                // child's frames then take the global-copy branch, as root bones do.
                TransformTimeline parentTimeline = boneData.Parent != null ? animationData.GetTimeline(boneData.Parent) : null;
                List<Frame> frameList = timeline.FrameList;
                DBTransform originTransform = null;
                DBPoint originPivot = null;
                TransformFrame prevFrame = null;
                TransformFrame currentFrame = null;
                uint frameListLength = (uint)frameList.Count;
                for (int t = 0; t < frameListLength; t++)
                {
                    currentFrame = frameList[t] as TransformFrame;

                    // Samples the parent's global pose at this frame's time and expresses the
                    // frame's global pose relative to it.
                    if (parentTimeline != null)
                    {
                        _helpTransform1.Copy(currentFrame.Global);
                        GetTimelineTransform(parentTimeline, currentFrame.Position, _helpTransform2);
                        TransformUtil.TransformPointWithParent(_helpTransform1, _helpTransform2);
                        currentFrame.Transform.Copy(_helpTransform1);
                    }
                    else
                    {
                        currentFrame.Transform.Copy(currentFrame.Global);
                    }

                    // Transform is rebuilt from Global on every call, so these subtractions start
                    // fresh each time. ZOrder and Pivot are changed in place, so those two are
                    // guarded by timeline.Transformed to keep them from being subtracted twice.
                    currentFrame.Transform.X -= boneData.Transform.X;
                    currentFrame.Transform.Y -= boneData.Transform.Y;
                    currentFrame.Transform.SkewX -= boneData.Transform.SkewX;
                    currentFrame.Transform.SkewY -= boneData.Transform.SkewY;
                    // Scale is stored as a difference too: 1.2 against a setup value of 1.0 gives
                    // 0.2.
                    currentFrame.Transform.ScaleX -= boneData.Transform.ScaleX;
                    currentFrame.Transform.ScaleY -= boneData.Transform.ScaleY;

                    if (!timeline.Transformed && slotData != null)
                    {
                        currentFrame.ZOrder -= slotData.ZOrder;
                    }

                    // The first frame defines the origin, and its offset transform and pivot are
                    // stored on the timeline. After the subtraction below, that frame's position,
                    // scale and pivot offsets are zero.
                    if (originTransform == null)
                    {
                        originTransform = timeline.OriginTransform;
                        originTransform.Copy(currentFrame.Transform);
                        originTransform.SkewX = TransformUtil.FormatRadian(originTransform.SkewX);
                        originTransform.SkewY = TransformUtil.FormatRadian(originTransform.SkewY);
                        originPivot = timeline.OriginPivot;
                        originPivot.X = currentFrame.Pivot.X;
                        originPivot.Y = currentFrame.Pivot.Y;
                    }

                    currentFrame.Transform.X -= originTransform.X;
                    currentFrame.Transform.Y -= originTransform.Y;
                    currentFrame.Transform.SkewX = TransformUtil.FormatRadian(currentFrame.Transform.SkewX - originTransform.SkewX);
                    currentFrame.Transform.SkewY = TransformUtil.FormatRadian(currentFrame.Transform.SkewY - originTransform.SkewY);
                    currentFrame.Transform.ScaleX -= originTransform.ScaleX;
                    currentFrame.Transform.ScaleY -= originTransform.ScaleY;

                    if (!timeline.Transformed)
                    {
                        currentFrame.Pivot.X -= originPivot.X;
                        currentFrame.Pivot.Y -= originPivot.Y;
                    }

                    // Unwraps rotation against the previous frame, which was already adjusted, so
                    // extra turns build up frame by frame. Only the SkewX difference decides, and
                    // the same correction is applied to SkewY.
                    if (prevFrame != null)
                    {
                        float dRotate = currentFrame.Transform.SkewX - prevFrame.Transform.SkewX;
                        // A positive TweenRotate forces a forward turn. With previous SkewX 3.0
                        // and current -3.0, dRotate is -6.0, so 2π is added to give 3.283, a
                        // forward step of 0.283. TweenRotate 2 adds another full turn, and
                        // negative values mirror this backwards.
                        if (prevFrame.TweenRotate != 0)
                        {
                            if (prevFrame.TweenRotate > 0)
                            {
                                if (dRotate < 0)
                                {
                                    currentFrame.Transform.SkewX += (float)(Math.PI * 2.0);
                                    currentFrame.Transform.SkewY += (float)(Math.PI * 2.0);
                                }

                                if (prevFrame.TweenRotate > 1)
                                {
                                    currentFrame.Transform.SkewX += (float)(Math.PI * 2.0 * (prevFrame.TweenRotate - 1));
                                    currentFrame.Transform.SkewY += (float)(Math.PI * 2.0 * (prevFrame.TweenRotate - 1));
                                }
                            }
                            else
                            {
                                if (dRotate > 0)
                                {
                                    currentFrame.Transform.SkewX -= (float)(Math.PI * 2.0);
                                    currentFrame.Transform.SkewY -= (float)(Math.PI * 2.0);
                                }

                                if (prevFrame.TweenRotate < -1)
                                {
                                    currentFrame.Transform.SkewX += (float)(Math.PI * 2.0 * (prevFrame.TweenRotate + 1));
                                    currentFrame.Transform.SkewY += (float)(Math.PI * 2.0 * (prevFrame.TweenRotate + 1));
                                }
                            }
                        }
                        else
                        {
                            // With TweenRotate 0, the step from the previous frame goes through
                            // FormatRadian and is added back, so the stored angle continues from
                            // the previous frame's value.
                            currentFrame.Transform.SkewX = prevFrame.Transform.SkewX + TransformUtil.FormatRadian(currentFrame.Transform.SkewX - prevFrame.Transform.SkewX);
                            currentFrame.Transform.SkewY = prevFrame.Transform.SkewY + TransformUtil.FormatRadian(currentFrame.Transform.SkewY - prevFrame.Transform.SkewY);
                        }
                    }

                    prevFrame = currentFrame;
                }

                timeline.Transformed = true;
            }
        }

        /// <summary>
        /// Writes into retult the pose at time position, built from frame Global values. It scans
        /// frames from last to first for the one whose span [Position, Position + Duration) holds
        /// position. If none does, retult keeps what it held before.
        /// </summary>
        public static void GetTimelineTransform(TransformTimeline timeline, float position, DBTransform retult)
        {
            List<Frame> frameList = timeline.FrameList;
            int i = frameList.Count;
            while (i-- > 0)
            {
                TransformFrame frame = frameList[i] as TransformFrame;

                if (frame.Position <= position && frame.Position + frame.Duration > position)
                {
                    float tweenEase = frame.TweenEasing;

                    // There is no interpolation for the last frame, which has no next frame, nor
                    // for NaN easing or a sample exactly at the frame's start.
                    if (i == frameList.Count - 1 || float.IsNaN(tweenEase) || position == frame.Position)
                    {
                        retult.Copy(frame.Global);
                    }
                    else
                    {
                        // Example: a frame at 0 lasting 10 with X 0, followed by a frame with X
                        // 20, sampled at 2.5 gives progress 0.25 and X 5 with easing 0 (linear).
                        // Other easing values first reshape progress through GetEaseValue.
                        float progress = (position - frame.Position) / frame.Duration;
                        if (tweenEase != 0 && !float.IsNaN(tweenEase))
                        {
                            progress = DragonBones.Animation.TimelineState.GetEaseValue(progress, tweenEase);
                        }
                        TransformFrame nextFrame = frameList[i + 1] as TransformFrame;
                        retult.X = frame.Global.X + (nextFrame.Global.X - frame.Global.X) * progress;
                        retult.Y = frame.Global.Y + (nextFrame.Global.Y - frame.Global.Y) * progress;
                        retult.SkewX = TransformUtil.FormatRadian(frame.Global.SkewX + (nextFrame.Global.SkewX - frame.Global.SkewX) * progress);
                        retult.SkewY = TransformUtil.FormatRadian(frame.Global.SkewY + (nextFrame.Global.SkewY - frame.Global.SkewY) * progress);
                        retult.ScaleX = frame.Global.ScaleX + (nextFrame.Global.ScaleX - frame.Global.ScaleX) * progress;
                        retult.ScaleY = frame.Global.ScaleY + (nextFrame.Global.ScaleY - frame.Global.ScaleY) * progress;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Registers TransformTimeline.HIDE_TIMELINE under the name of each bone that has no
        /// timeline in this animation. Bones that already have a timeline are left alone.
        /// </summary>
        public static void AddHideTimeline(AnimationData animationData, ArmatureData armatureData)
        {
            List<BoneData> boneList = armatureData.BoneDataList;
            int i = boneList.Count;
            while (i-- > 0)
            {
                BoneData boneData = boneList[i];
                string boneName = boneData.Name;
                if (animationData.GetTimeline(boneName) == null)
                {
                    animationData.AddTimeline(TransformTimeline.HIDE_TIMELINE, boneName);
                }
            }
        }

        /// <summary>
        /// Static scratch transforms shared by every call, so converting frames allocates nothing.
        /// Their contents are overwritten on each use and carry nothing between calls.
        /// </summary>
        private static DBTransform _helpTransform1 = new DBTransform();
        private static DBTransform _helpTransform2 = new DBTransform();
    }
}
