namespace LanvaNix.Services.Firebase
{
	/// <summary>
	/// Represents a query for Firebase Realtime Database.
	/// </summary>
	public class FirebaseQuery
	{
		public const string OrderByKey = nameof(OrderByKey);

		/// <summary>
		/// Gets the path for the Firebase query.
		/// </summary>
		public string Path { get; private set; }

		/// <summary>
		/// Gets the starting point for the Firebase query.
		/// </summary>
		public string StartAt { get; private set; }

		/// <summary>
		/// Gets the ending point for the Firebase query.
		/// </summary>
		public string EndAt { get; private set; }

		/// <summary>
		/// Gets the order key for the Firebase query.
		/// </summary>
		public string OrderKey { get; private set; }

		/// <summary>
		/// Gets the limit for the Firebase query. Defaults to 10.
		/// </summary>
		public int Limit { get; private set; } = 10;

		/// <summary>
		/// Gets a value indicating whether to retrieve the first or last items in the query. Defaults to true.
		/// </summary>
		public bool FirstOrLast { get; private set; } = true;

		private FirebaseQuery()
		{
		}

		/// <summary>
		/// Builder class for constructing FirebaseQuery instances.
		/// </summary>
		public class Builder
		{
			private readonly FirebaseQuery firebaseQuery;

			public Builder()
			{
				firebaseQuery = new FirebaseQuery();
			}

			public Builder WithPath(string path)
			{
				firebaseQuery.Path = path;
				return this;
			}

			public Builder LimitToFirst(int limit)
			{
				firebaseQuery.Limit = limit;
				firebaseQuery.FirstOrLast = true;
				return this;
			}

			public Builder LimitToLast(int limit)
			{
				firebaseQuery.Limit = limit;
				firebaseQuery.FirstOrLast = false;
				return this;
			}

			public Builder WithStartAt(string startAt)
			{
				firebaseQuery.StartAt = startAt;
				return this;
			}

			public Builder WithEndAt(string endAt)
			{
				firebaseQuery.EndAt = endAt;
				return this;
			}

			public Builder WithOrderKey(string orderKey)
			{
				firebaseQuery.OrderKey = orderKey;
				return this;
			}

			public Builder OrderedByKey()
			{
				firebaseQuery.OrderKey = OrderByKey;
				return this;
			}

			/// <summary>
			/// Builds and returns the FirebaseQuery instance.
			/// </summary>
			/// <returns>A FirebaseQuery containing the specified parameters.</returns>
			public FirebaseQuery Build()
			{
				return firebaseQuery;
			}
		}
	}
}
