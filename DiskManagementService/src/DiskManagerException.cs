/*
 * Sealed exception for disk management errors; each constructor forwards its message and inner
 * exception to Exception.
 */
using System;

public sealed class DiskManagerException : Exception
{ 
  public DiskManagerException() 
  { 
  } 
  public DiskManagerException(string message) 
    : base(message) 
  {
  }

  public DiskManagerException(string message, Exception innerException) 
    : base(message, innerException)
  {
  }
}
