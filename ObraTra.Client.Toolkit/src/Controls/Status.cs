/*
 * Holds one status-bar entry. The constructor picks a brush colour from the message type and gives
 * the entry a new GUID string as its ID, which StatusBar compares with a delete button's Tag.
 */
namespace ObraTra.Client.Toolkit.Controls
{
  #region Using Directives

  using System;
  using System.Windows.Media;

  #endregion

  public class Status
  {
    public Status(MessageType type, string message, object details)
    {
      Type = type;
      switch (type)
      {
        case MessageType.Error:
          StatusBrush = new SolidColorBrush(Colors.Red);
            break;
        case MessageType.Information:
          StatusBrush = new SolidColorBrush(Colors.Blue);
            break;
        case MessageType.Warning:
          StatusBrush = new SolidColorBrush(Colors.Yellow);
            break;
        // Any type other than Error, Information or Warning is shown in green.
        default:
          StatusBrush = new SolidColorBrush(Colors.Green);
          break;
      }
      Message = message;
      ID = Guid.NewGuid().ToString();
      Details = details;
    }
    public SolidColorBrush StatusBrush { get; set; }
    public string Message { get; set; }
    public string ID { get; set; }
    public MessageType Type { get; set; }
    public object Details { get; set; }
  }
}
