namespace SylaDor.Entities.Email
{
    /// <summary>
    /// Represents an entity which has an Header file and a Content file
    /// </summary>
    public interface IHeaderContentFile
    {
        string HeaderFile { get; }
        string ContentFile { get; }
    }

   
}
