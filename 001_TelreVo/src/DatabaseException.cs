using System;

/// <summary>
/// A failed database call of the data layer, with the SQL error inside.
/// </summary>
public class DatabaseException : Exception
{
    public DatabaseException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
