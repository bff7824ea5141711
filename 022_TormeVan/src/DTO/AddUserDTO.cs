/*
 * Carries the SID, name, email and group of a user to add.
 */
using System;
using System.Web;

namespace TormeVan.DTO
{
  public class AddUserDTO
  {
    public String SID { get; set; }
    public String Name { get; set; }
    public String EMail { get; set; }
    public String Group { get; set; }
  }
}
