using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	#region Interval

	/// <summary>
	///   Represents the interval over which instrument values are calculated.
	/// </summary>
	/// <remarks>
	///   <para>
	///     <see cref="Interval" /> is a simple multiple of a fundamental
	///     <see cref="IntervalType" />.
	///   </para>
	/// </remarks>
	[Guid("B69D60A2-BE40-4F2F-96E6-F439919CFD57")]
	[ProgId("ZenraNixDataAPI.Interval")]
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[DataContract]
	public class Interval : ObjectSafety, IInterval, IComparable<IInterval>, IComparable, ICloneable
	{
		#region Construction

		/// <overloads>
		///   Provides two overloads which enable you to provide values for the
		///   fundamental unit of time and its multiple.
		/// </overloads>
		public Interval()
		{
			IntervalType = IntervalType.Daily;
			Multiplier = 1;
		}

		/// <param name="interval">
		///   The fundamental unit of time.
		/// </param>
		/// <param name="multiplier">
		///   The multiple of the fundamental unit of time.
		/// </param>
		public Interval(IntervalType interval, ushort multiplier)
		{
			IntervalType = interval;
			Multiplier = multiplier;
		}

		#endregion

		#region Data Members

		/// <inheritdoc cref="IInterval.IntervalType" />
		[DataMember]
		public IntervalType IntervalType { get; set; }

		/// <inheritdoc cref="IInterval.Multiplier" />
		[DataMember]
		public ushort Multiplier { get; set; }

		#endregion

		#region Members

		public static IInterval Tick
		{
			// Each preset getter builds a new instance because Interval is mutable; a caller
			// changing Multiplier on one never alters another caller's preset.
			get { return new Interval(IntervalType.Tick, 1); }
		}

		public static IInterval OneMinute
		{
			get { return new Interval(IntervalType.Minute, 1); }
		}

		public static IInterval FiveMinute
		{
			get { return new Interval(IntervalType.Minute, 5); }
		}

		public static IInterval TenMinute
		{
			get { return new Interval(IntervalType.Minute, 10); }
		}

		public static IInterval ThirtyMinute
		{
			get { return new Interval(IntervalType.Minute, 30); }
		}

		public static IInterval Hourly
		{
			// Hourly is a Minute interval with multiplier 60, not a separate type, so it sorts and
			// hashes as Minute 60 and prints "Minute_60".
			get { return new Interval(IntervalType.Minute, 60); }
		}

		public static IInterval Daily
		{
			get { return new Interval(IntervalType.Daily, 1); }
		}

		public static IInterval Weekly
		{
			get { return new Interval(IntervalType.Weekly, 1); }
		}

		public static IInterval Monthly
		{
			get { return new Interval(IntervalType.Monthly, 1); }
		}

		public static IInterval Quarterly
		{
			get { return new Interval(IntervalType.Quarterly, 1); }
		}

		public static IInterval Yearly
		{
			get { return new Interval(IntervalType.Yearly, 1); }
		}

		public static IInterval[] DefaultIntervals
		{
			// The array and its intervals are rebuilt on every read, so callers may reorder or
			// edit them freely.
			get { return new[] {Tick, OneMinute, FiveMinute, TenMinute, ThirtyMinute, Hourly, Daily, Weekly, Monthly, Quarterly, Yearly}; }
		}

		public override string ToString()
		{
			return IntervalType + "_" + Multiplier;
		}

		#endregion

		#region IComparable<IInterval> Members

		public int CompareTo(IInterval other)
		{
			// IntervalType decides the order first; Multiplier only breaks ties, e.g. Minute 5
			// sorts before Minute 30. A null other throws here.
			int c = IntervalType.CompareTo(other.IntervalType);
			if (c != 0)
			{
				return c;
			}

			return Multiplier.CompareTo(other.Multiplier);
		}

		int IComparable.CompareTo(object obj)
		{
			var other = obj as IInterval;
			// Any object that is not an IInterval, not only null, ranks below this one.
			if (other == null)
			{
				// Nulls are less than everything.
				return 1;
			}

			return IntervalHelper.CompareIntervals(this, other);
		}

		#endregion

		#region IEquatable<IInterval> Members

		public override bool Equals(object obj)
		{
			var other = obj as IInterval;
			if (other == null)
			{
				return false;
			}

			return IntervalHelper.CompareIntervals(this, other) == 0;
		}

		public override int GetHashCode()
		{
			// The hash comes from the "Type_Multiplier" text, so changing ToString's format
			// changes every hash code.
			return ToString().GetHashCode();
		}

		#endregion

		#region ICloneable

		object ICloneable.Clone()
		{
			return Clone();
		}

		public IInterval Clone()
		{
			return new Interval(IntervalType, Multiplier);
		}

		#endregion
	}

	#endregion
}
