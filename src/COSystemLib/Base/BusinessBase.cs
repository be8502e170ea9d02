namespace COSystemLib.Base
{
    /// <summary>
    /// Base of the business objects. Each gets the database that the application named before
    /// the object was created.
    /// </summary>
    public abstract class BusinessBase
    {
        protected DataSource DataSource { get; } = DataSource.Current;
    }
}
