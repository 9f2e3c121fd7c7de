namespace Lorvirix.Platform
{
	using System;

	/// <summary>
	/// Zeigt an, wann eine referenzierte Baugruppe geladen wird.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class AssemblyResourceReferenceAttribute : Attribute
	{
		/// <summary>
		/// Set to True in the constructor, so loading is delayed unless a caller sets LoadOnDemand
		/// to False.
		/// </summary>
		private bool loadOnDemand;
		private string resourceName;
		/// <summary>
		/// Initialisiert eine Attributinstanz unter Verwendung des angegebenen <paramref name="resourceName"/>-Parameterwerts.
		/// </summary>
		/// <param name="resourceName">der Name der Ressource.</param>
		public AssemblyResourceReferenceAttribute(string resourceName)
		{
			// The name is stored as given; null is accepted.
			this.resourceName = resourceName;
			this.LoadOnDemand = true;
		}
		/// <summary>
		/// Ruft einen Wert ab, der angibt, ob das Laden der Assemblyreferenz bis zum letzten Zeitpunkt verzögert wird oder nicht, oder legt diesen fest.
		/// </summary>
		public bool LoadOnDemand
		{
			get { return this.loadOnDemand; }
			set { this.loadOnDemand = value; }
		}
		/// <summary>
		/// Ruft den Namen der Ressource ab.
		/// </summary>
		public string ResourceName
		{
			get { return this.resourceName; }
		}
	}
}
