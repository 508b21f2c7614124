namespace ObraTra.Client.Controls
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media.Animation;
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using ObraTra.Client.API;
  using ObraTra.Client.Controls;
  using ObraTra.Client.StringServer;
  using ObraTra.Client.Util;
  using LDWebService = ObraTra.Client.Util.LDWebService;

  /// <summary>
  /// subclasses StateButton and overrides to provide latching behavior.
  /// The button maintains its Down State based on a handshake value;
  /// LatchResetType controls when the Latched Button returns to its Up State.
  /// </summary>
  public class LatchedButton : StateButton
  {
    #region Constants

    private const string NON_ZERO_VALUE = "NonZeroValue";
    private const string ZERO_TO_NON_ZERO_TRANSITION = "ZeroToNonZeroTransition";

    /// <summary>
    /// Hides the base constant with the same value; the down state must sit at index 2, so States
    /// needs at least three entries.
    /// </summary>
    private const int UP_STATE_INDEX = 1;
    private const int DOWN_STATE_INDEX = 2;

    #endregion Constants

    #region Private Members

    private State m_downState;
    private State m_upState;

    #endregion Private membes

    #region Constructors

    public LatchedButton()
    {
      this.Loaded += new RoutedEventHandler(LatchedButton_Loaded);
    }

    private void LatchedButton_Loaded(object sender, RoutedEventArgs e)
    {
      // Throws on load if fewer than three states are configured.
      m_upState = States[UP_STATE_INDEX];
      m_downState = States[DOWN_STATE_INDEX];
    }
    #endregion .

    #region Properties
    
    private bool IsTagHandshakeAssigned { get; set; }
    private double HandshakeValue { get; set; }

    /// <summary>
    /// The way in which a selected button is reset to its unselected state.
    /// Valid settings are NonZeroValue and ZeroToNonZeroTransition.
    /// NonZeroValue resets the button to its up state when an associated tag's value is non-zero.
    /// ZeroToNonZeroTransition resets the button to its up state when the tag value changes from
    /// 0 to non-zero.
    /// </summary>
    public string LatchResetType { get; set; }

    #endregion .

    /// <summary>
    /// The first good value selects its matching state once. After that the handshake drives the
    /// display.
    /// </summary>
    protected override void SetInitialState()
    {
      ChangeStateOnValue(CurrentValue);
    }

    private bool m_buttonStateInitialized = false;

    #region ButtonState

    /// <summary>
    /// A send is skipped entirely if the up state is already shown, so no value is written in that
    /// case.
    /// </summary>
    private void SendUpState()
    {
      // This instance may be already in the up state so don't change visuals
      if (m_currentVisualStateIndex == UP_STATE_INDEX)
      {
        return;
      }

      if (!IsIndicatorControlled)
        SetVisualState(UP_STATE_INDEX);

      SendStateValue(m_upState);
    }

    private void SendDownState()
    {
      if (!IsIndicatorControlled)
        SetVisualState(DOWN_STATE_INDEX);

      SendStateValue(m_downState);
    }

    #endregion ButtonState

    protected override void StateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      base.StateButton_MouseLeftButtonDown(sender, e);

      if (!this.IsTagHandshakeAssigned)
      {
        m_displayManager.StatusBar.WriteErrorMessage(this.Name + ": unable to read from unassigned control", "Possible reasons why this control failed to read:\n  " +
                                                      "- this control has an unassigned handshake tag\n  " +
                                                      "- the handshake tag has not been read yet");
      }
      else if (!this.IsTagValueAssigned)
      {
        m_displayManager.StatusBar.WriteErrorMessage(this.Name + ": unable to write to unassigned control", "Possible reasons why this control failed to write:\n  " +
                                                      "- this control has an unassigned tag value\n  " +
                                                      "- the value tag has not been read yet");
      }
      else if (string.Equals(LatchResetType, NON_ZERO_VALUE, StringComparison.OrdinalIgnoreCase) == false || HandshakeValue == 0)
      {
        SendDownState();
      }
    }

    /// <summary>
    /// Latch Button with/without an delay to return to unselected state
    /// </summary>
    /// <param name="dataItems"></param>
    public override void OnValueChanged(List<ObraTraDataItem> dataItems)
    {
      // Value and Indicator items are handled by the base class in every batch; the latching
      // below runs only for a batch with a Handshake item.
      string handshakeString;
      double handshakeValue = double.NaN;

      ObraTraDataItem handshake = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, HANDSHAKE_PROPERTY_NAME);
      base.OnValueChanged(dataItems);
      if (handshake != null)
      {
        this.IsTagHandshakeAssigned = true;

        // The first update that has both a handshake and an assigned value shows the up state,
        // unless SetInitialState already chose one.
        if (!HasSetInitialState && m_buttonStateInitialized == false && this.IsTagValueAssigned)
        {
          SetVisualState(UP_STATE_INDEX);
          m_buttonStateInitialized = true;
        }

        if (handshake.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD &&
        handshake.Value != null)
        {
          if (handshake.Value is bool)
          {
            handshakeValue = 0;
            if ((bool)handshake.Value == true)
            {
              handshakeValue = 1;
            }
          }
          else
          {
            handshakeString = handshake.Value.ToString();
            // Throws on an unparsable handshake value; the exception escapes, and HandshakeValue
            // keeps its previous value.
            handshakeValue = double.Parse(handshakeString, CultureInfo.InvariantCulture);
          }

          if (!this.IsIndicatorControlled && this.IsTagValueAssigned)
          {
            if (string.Equals(this.LatchResetType, NON_ZERO_VALUE, StringComparison.OrdinalIgnoreCase) && handshakeValue != 0)
            {
              this.SetVisualState(UP_STATE_INDEX);
            }
            else if (string.Equals(this.LatchResetType, ZERO_TO_NON_ZERO_TRANSITION, StringComparison.OrdinalIgnoreCase) && HandshakeValue == 0 && handshakeValue != 0)
            {
              this.SetVisualState(UP_STATE_INDEX);
            }

            if (HasSetInitialState == false)
            {
              HasSetInitialState = true;
            }
          }

          // Stored only for good-quality, non-null values, so a bad-quality update does not break
          // a zero-to-non-zero transition.
          HandshakeValue = handshakeValue;
        }
      }
    }
  }
}
