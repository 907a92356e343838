/*
 * Checks the conversion of DragonBones data from global to parent-relative transforms, using a
 * root bone at (100, 50) and a child at (100, 60), both skewed a quarter turn.
 * TransformArmatureData runs before TransformAnimationData, whose frame results here come out less
 * each bone's converted bind transform. Every keyframe comes from Frame, with a 10-unit duration
 * and quarter-turn skew.
 */
using System;
using DragonBones.Objects;
using DragonBones.Utils;
using Xunit;

public class DragonBonesTests
{
	/// <summary>
	/// π/2 radians, so offsets turn through a right angle when made relative.
	/// </summary>
	const float QuarterTurn = (float)(Math.PI / 2);

	static TransformFrame Frame(float position, float x, float y, float zOrder = 0)
	{
		TransformFrame frame = new TransformFrame { Position = position, Duration = 10, ZOrder = zOrder };
		frame.Global.X = x;
		frame.Global.Y = y;
		frame.Global.SkewX = QuarterTurn;
		frame.Global.SkewY = QuarterTurn;
		return frame;
	}

	[Fact]
	public void BonesAndFramesBecomeRelativeToTheirRotatedParent()
	{
		ArmatureData armature = new ArmatureData();
		BoneData root = new BoneData { Name = "root" };
		root.Global.X = 100;
		root.Global.Y = 50;
		root.Global.SkewX = QuarterTurn;
		root.Global.SkewY = QuarterTurn;
		BoneData arm = new BoneData { Name = "arm", Parent = "root" };
		arm.Global.X = 100;
		arm.Global.Y = 60;
		arm.Global.SkewX = QuarterTurn;
		arm.Global.SkewY = QuarterTurn;
		armature.BoneDataList.Add(root);
		armature.BoneDataList.Add(arm);
		SkinData skin = new SkinData();
		skin.SlotDataList.Add(new SlotData { Parent = "arm", ZOrder = 2 });
		armature.SkinDataList.Add(skin);

		DBDataUtil.TransformArmatureData(armature);
		// The arm is 10 below the root in global y; undoing the root's quarter turn maps that
		// offset onto local x, giving (10, 0) with no skew left.
		Assert.Equal(10f, arm.Transform.X, 3);
		Assert.Equal(0f, arm.Transform.Y, 3);
		Assert.Equal(0f, arm.Transform.SkewX, 3);
		Assert.Equal(0f, root.Transform.X);

		AnimationData animation = new AnimationData();
		TransformTimeline rootTimeline = new TransformTimeline();
		rootTimeline.FrameList.Add(Frame(0, 100, 50));
		rootTimeline.FrameList.Add(Frame(10, 100, 50));
		TransformTimeline armTimeline = new TransformTimeline();
		armTimeline.FrameList.Add(Frame(0, 100, 60, 5));
		armTimeline.FrameList.Add(Frame(10, 100, 75, 5));
		animation.AddTimeline(rootTimeline, "root");
		animation.AddTimeline(armTimeline, "arm");

		// The arm frame at (100, 75) is 25 from the root, rotated onto x as 25, less the bind x of
		// 10 gives 15; (100, 60) gives 0. A z-order of 5 less the slot's 2 gives 3. The root
		// timeline keeps x 100 as its origin, and its frames become 0.
		DBDataUtil.TransformAnimationData(animation, armature);
		TransformFrame first = (TransformFrame)armTimeline.FrameList[0];
		TransformFrame second = (TransformFrame)armTimeline.FrameList[1];
		Assert.Equal(0f, first.Transform.X, 3);
		Assert.Equal(15f, second.Transform.X, 3);
		Assert.Equal(0f, second.Transform.Y, 3);
		Assert.Equal(3f, second.ZOrder);
		Assert.Equal(100f, rootTimeline.OriginTransform.X, 3);
		Assert.Equal(0f, ((TransformFrame)rootTimeline.FrameList[1]).Transform.X, 3);
		Assert.True(armTimeline.Transformed);

		AnimationData idle = new AnimationData();
		idle.AddTimeline(rootTimeline, "root");
		// Bones with no timeline in the animation, here the arm, get the shared hide timeline.
		DBDataUtil.AddHideTimeline(idle, armature);
		Assert.Same(TransformTimeline.HIDE_TIMELINE, idle.GetTimeline("arm"));
	}

	/// <summary>
	/// With frames at 0 and 10 holding x 0 and 20, position 4 gives 0.4 × 20 = 8, and position 12
	/// lies in the last frame's span, giving 20. Position 25 is past every frame and leaves the
	/// result untouched.
	/// </summary>
	[Fact]
	public void TimelineTransformInterpolatesBetweenFrames()
	{
		TransformTimeline timeline = new TransformTimeline();
		timeline.FrameList.Add(Frame(0, 0, 0));
		timeline.FrameList.Add(Frame(10, 20, 0));
		DBTransform result = new DBTransform();
		DBDataUtil.GetTimelineTransform(timeline, 4, result);
		Assert.Equal(8f, result.X, 3);
		DBDataUtil.GetTimelineTransform(timeline, 12, result);
		Assert.Equal(20f, result.X, 3);
		result.X = -1;
		DBDataUtil.GetTimelineTransform(timeline, 25, result);
		Assert.Equal(-1f, result.X);
	}
}
