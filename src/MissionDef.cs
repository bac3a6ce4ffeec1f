/*
 * Describes one mission: its goal ball, lowest ball, weighted start balls and the size ratio table
 * it shares with every parsed mission. GetBallSizeRatio turns a ball id into a scale from its
 * offset to LowBallId, and MissionStartBall supplies the weights that RandomMissionStartBall picks
 * from.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LitJson;

/// <summary>
/// 任务关卡定义
/// </summary>
public class MissionDef : BasedDef
{
	private float[] nSizeRatiosAsc_;

	/// <summary>
	/// 世界开始时会存在的球的球组影响参数
	/// </summary>
	public List<MissionStartBall> StartBalls;

	/// <summary>
	/// 目标合成球
	/// </summary>
	private int nGoalBallId_;
	public int
	    GoalBallId
	{
		get { return nGoalBallId_; }
		set { nGoalBallId_ = value; }
	}
	
	/// <summary>
	/// 最低级的球
	/// </summary>
	private int nLowBallId_;
	public int
	    LowBallId
	{
		get { return nLowBallId_; }
		set { nLowBallId_ = value; }
	}

	public int
	    HighBallId
	{
		// Returns GoalBallId; there is no separate field.
		get { return GoalBallId; }
	}

	public float[]
	    SizeRatiosAsc
	{
		get { return nSizeRatiosAsc_; }
		set { nSizeRatiosAsc_ = value; }
	}

	public float
	    GetBallSizeRatio(
	        int ballId)
	{
		// The offset is clamped into the table. With LowBallId 1 and ratios [0.5, 0.6, 0.7, 0.8,
		// 0.9, 1], ball 3 gives 0.7, ball 0 gives 0.5 and ball 20 gives 1. A null or empty table
		// gives 1.
		var index = ballId - LowBallId;
		var percent = 1f;
		if (index < 0)
		{
			index = 0;
		}
		if (nSizeRatiosAsc_ != null &&
			nSizeRatiosAsc_.Length != 0)
		{
			if (index > nSizeRatiosAsc_.Length - 1)
			{
				index = nSizeRatiosAsc_.Length - 1;
			}
			percent = nSizeRatiosAsc_[index];
		}
		return percent;
	}


	/// <summary>
	/// 获取任务配置中最大刷新的球的Id
	/// </summary>
	/// <returns></returns>
	public int
	    GetMaxCreatBall()
	{
		// Returns 0 when StartBalls is empty.
		var maxBallId = 0;
		foreach (var ballStart in StartBalls)
		{
			maxBallId = Math.Max(maxBallId, ballStart.BallId);
		}
		return maxBallId;
	}
	/// <summary>
	/// 获取任务配置中最小刷新的球的Id
	/// </summary>
	/// <returns></returns>
	public int
	    GetMinCreatBall()
	{
		// Returns int.MaxValue when StartBalls is empty.
		var minBallId = int.MaxValue;
		foreach (var ballStart in StartBalls)
		{
			minBallId = Math.Min(minBallId, ballStart.BallId);
		}
		return minBallId;
	}

	// 转换为String
	public override string
	    ToString()
	{
		var sb = new StringBuilder();
		sb.Append("MissionDef {");
		sb.Append(string.Format(
			"[MissionDef Id={0, 3}, GoalBallId={1, 3}, HighBallId={2, 3}]",
			Id, GoalBallId, HighBallId));
		sb.Append(CollectionUtils.ToString(StartBalls, ","));
		sb.Append("}");
		return sb.ToString();
	}
}

/// <summary>
/// 任务开始时刷新球的配置定义
/// </summary>
public class MissionStartBall
{
	// 球Id
	private int nBallId_;
	public int
	    BallId
	{
		get { return nBallId_; }
		set { nBallId_ = value; }
	}

	// 权重
	private int weight_;
	public int
	    Weight
	{
		get { return weight_; }
		set { weight_ = value; }

	}

	public
		MissionStartBall(
			int ballId,
			int weight)
	{
		nBallId_ = ballId;
		weight_ = weight;
	}

	public override
	    string ToString()
	{
		return string.Format(
			"[StartBall BallId={0}, Weight={1}]",
			BallId, Weight);
	}
}
