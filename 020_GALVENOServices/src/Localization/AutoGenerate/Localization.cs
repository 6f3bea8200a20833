using System.CodeDom.Compiler;

namespace GALVENO.Services.Localization.AutoGenerate
{
    [GeneratedCode("TT", "4.0.0.0"), System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305 :Specify IFormatProvider", Justification = "<Pending>"), System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303 :Do not pass literals as localized parameters", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Localization
    {
        public string Id { get; set; }
 
        public string Confirmation_Submit { get; set; } 

        public string Alert_Condition_Higher { get; set; } 

        public string InstrumentChart_View_RefreshChart { get; set; } 

        public string PropertyItem_LineSources_High { get; set; } 

        public string TradingSystem_ItemCategory_System { get; set; } 

        public string Command_Copy { get; set; } 

        public string ClosedOrders_ToolBar_RequestCountLabel { get; set; } 

        public string Chart_Balloons_Alert { get; set; } 

        public string VectorChartLineProperty_EndValue { get; set; } 

        public string RedCardMessage_RequestDeclined { get; set; } 

        public string TradeHistory_Title { get; set; } 

        public string DevStudio_MainMenu_View_IndicatorList { get; set; } 

        public string MainMenu_Windows_CloseAllWindows { get; set; } 

        public string Properties_Question_RestoreDefaults { get; set; } 

        public string ToolBar_Charts_OpenWatchlist_Header { get; set; } 

        public string AttachedOrders_RemovePendingOrderAttachedOrders_Question { get; set; } 

        public string QuoteConfirmationView_Quantity { get; set; } 

        public string AdvancedRates_ToolBar_OneClickOrder { get; set; } 

        public string PendingOrders_InstrumentColumn { get; set; } 

        public string GlobalSettingsProperty_TimeZone { get; set; } 

        public string MainMenu_View_Workspaces_Switch { get; set; } 

        public string AdvancedRatesProperty_IsPriceArrowVisible { get; set; } 

        public string InstrumentChart_Scale_ZoomYIn { get; set; } 

        public string OrderCreationDialog_StopLimit_Limit { get; set; } 

        public string MarketOrder_ContextMenu_EntryOco { get; set; } 

        public string OpenPositions_BuySellColumn_Buy { get; set; } 

        public string Alert_Condition_LowerOrEqual { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Symbol_Size { get; set; } 

        public string PriceAlertsProperty_Title { get; set; } 

        public string Alert_Title { get; set; } 

        public string TradingSystemAlerts_Interval { get; set; } 

        public string CommonGridProperty_AppearanceSubGroup { get; set; } 

        public string ChartTemplateProperty_Appearance { get; set; } 

        public string ChartTemplateProperty_Surface { get; set; } 

        public string ToolBar_ClosedPositions_ToolTip_Description { get; set; } 

        public string Indicator_ItemCategory_FrequentlyUsed { get; set; } 

        public string WorkspaceManagement_NameDialog_Description { get; set; } 

        public string MainMenu_Charts { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_LinesExtending { get; set; } 

        public string GlobalSettingsProperty_Sounds_Login { get; set; } 

        public string PendingOrdersProperty_EntryStopColor { get; set; } 

        public string Alert_Direction_Sell { get; set; } 

        public string ChartTemplateList_Buttons_SetAsPrimary { get; set; } 

        public string InstrumentChart_PopupMenu_Buy { get; set; } 

        public string ContextMenuProcessor_DeleteConfirmation { get; set; } 

        public string InstrementChart_DeleteAllDrawings_Confirmation { get; set; } 

        public string InstrementChart_DeleteAllIndicators_Confirmation { get; set; } 

        public string Alert_Message_Condition_HigherOrEqual { get; set; } 

        public string TradingSystem_ContextMenu_ShowActiveTradingSystemsSummary { get; set; } 

        public string Alert_Message_Condition_Crossed { get; set; } 

        public string OrderCreationDialog_StopLimit_Guaranteed { get; set; } 

        public string Indicator_ItemCategory_User { get; set; } 

        public string PendingOrdersProperty_StopColor { get; set; } 

        public string AttachedTradingSystems_Title { get; set; } 

        public string GlobalSettingsProperty_Trading { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_StandardDeviationChannel { get; set; } 

        public string ChartTemplateProperty_Bars_DownColor { get; set; } 

        public string MainMenu_MyAccount_Logout { get; set; } 

        public string QuoteConfirmationView_QuoteRejectedMessage { get; set; } 

        public string ChartLayerType_FibonacciFans { get; set; } 

        public string DockingService_CloseChartWithTradingSystem { get; set; } 

        public string TradingSystemAlerts_Message { get; set; } 

        public string Login_Status_LoadingTradingAccounts { get; set; } 

        public string PropertyItem_AlertsActivityWindow { get; set; } 

        public string Chart_Balloons_OrderId { get; set; } 

        public string Alert_MarketLoadingInformation { get; set; } 

        public string MainMenu_TechnicalAnalysis { get; set; } 

        public string InstrumentView_Buy { get; set; } 

        public string GlobalSettingsProperty_Workspaces { get; set; } 

        public string Chart_ContextMenu_AddComment { get; set; } 

        public string GlobalSettingsProperty_Sounds_Reconnection { get; set; } 

        public string AccountInfo_Title { get; set; } 

        public string ClosedPositions_ToolBar_GetDetailedHistory { get; set; } 

        public string TradingSystem_ItemCategory_QuickList { get; set; } 

        public string TermsAndConditions_Title { get; set; } 

        public string ImportExport_Import_ItemType_ChartTemplates { get; set; } 

        public string CommonGridProperty_HeaderFont { get; set; } 

        public string Chart_Balloons_Limit { get; set; } 

        public string InstrumentChart_DrawingTools_Delete { get; set; } 

        public string ChartTemplateList_Buttons_Clone { get; set; } 

        public string AdvancedRatesProperty_ArrowDownColor { get; set; } 

        public string Chart_Balloons_DateTime { get; set; } 

        public string ClosedPositions_BuySellColumn_Buy { get; set; } 

        public string Login_Status_LoadingPopularMarkets { get; set; } 

        public string ChartTemplateProperty_CrossHair { get; set; } 

        public string AttachedIndicators_Add { get; set; } 

        public string CancelOrder_Question { get; set; } 

        public string Chart_Balloons_Direction_Sell { get; set; } 

        public string MainMenu_View_Workspaces_ManageWorkspaces_Title { get; set; } 

        public string MultipleOrder_Amount { get; set; } 

        public string IndicatorOrders_IntervalChange_OrderRemovalConfirmation { get; set; } 

        public string Chart_ContextMenu_EditIndicatorProperties { get; set; } 

        public string Alert_Sound { get; set; } 

        public string InstrumentView_Status { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_ShowPriceLabels { get; set; } 

        public string GlobalSettingsProperty_Workspace_SaveOnSwitchWorkspace { get; set; } 

        public string InstrumentChart_View_CrossHair { get; set; } 

        public string Button_Cancel { get; set; } 

        public string OrderCreationDialog_MarketOrderTitle { get; set; } 

        public string DevStudio_MainMenu_View_Output { get; set; } 

        public string SearchForMarket_ClearSearchButton_Description { get; set; } 

        public string OpenPositions_ContextMenu_AutoRollover { get; set; } 

        public string Alert_Message_Condition_Lower { get; set; } 

        public string ActivityDetailsView_Close { get; set; } 

        public string Order_AddStopAndLimitCommand { get; set; } 

        public string ChartTemplateName_EnterTemplateNameTitle { get; set; } 

        public string IndicatorOrderDialog_Amount { get; set; } 

        public string SearchForMarket_Filter_Title { get; set; } 

        public string SearchForMarket_ShowSpreads { get; set; } 

        public string TradingSystemEventsViewModel_Title { get; set; } 

        public string SearchForMarket_AllMarkets { get; set; } 

        public string OpenPositions_ContextMenu_Limit { get; set; } 

        public string ClosedPositions_Title { get; set; } 

        public string ChartTemplateList_Buttons_Import { get; set; } 

        public string GlobalSettingsProperty_RateFormat { get; set; } 

        public string ClosedOrders_Title { get; set; } 

        public string ClosedOrders_PriceColumn { get; set; } 

        public string ChartTemplateProperty_Calculations { get; set; } 

        public string MainMenu_Environment_Options { get; set; } 

        public string Chart_Indicators_AttachedIndicators { get; set; } 

        public string CommonGridProperty_ColorSubGroup { get; set; } 

        public string ToolBar_PendingOrders_ToolTip_Header { get; set; } 

        public string SearchForMarket_SearchMarketsFor { get; set; } 

        public string ClosedPositions_OpenOrderIdColumn { get; set; } 

        public string AdvancedRates_ToolBar_OrderRequestWindow_Description { get; set; } 

        public string MarketOrder_ContextMenu_ConditionalBuy { get; set; } 

        public string Order_StopAndLimit_Guaranteed { get; set; } 

        public string ChartLayerType_StandardErrorChannels { get; set; } 

        public string MainMenu_View_DealingRates_PopularMarkets { get; set; } 

        public string OutputView_Titlte { get; set; } 

        public string AccountInfo_NetEquity { get; set; } 

        public string GlobalSettingsProperty_Sounds_Place { get; set; } 

        public string DockManager_Close { get; set; } 

        public string MainMenu_View_Workspaces_WorkspaceSavedAs { get; set; } 

        public string ToolBar_AddAlert_ToolTip_Description { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalSell_EntryLimit { get; set; } 

        public string ClosedPositions_PriceColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Text { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalBuy_EntryLimit { get; set; } 

        public string ErrorList_Column { get; set; } 

        public string Indicator_ItemCategory_System { get; set; } 

        public string MainMenu_ImportExport_Import { get; set; } 

        public string InstrumentChart_DrawingTools_Channels { get; set; } 

        public string InstrumentChart_ChartSettings { get; set; } 

        public string Order_StopAndLimit { get; set; } 

        public string ChartTemplateList_Buttons_Export { get; set; } 

        public string MessageBox_Information_Title { get; set; } 

        public string NamePromptDialog_Title { get; set; } 

        public string ChartTemplateName_InvalidChartTemplateName { get; set; } 

        public string TradeMessage_Amount { get; set; } 

        public string StopLimitOrderBallonProperty_Order { get; set; } 

        public string ClosedOrdersProperty_Title { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Channels_StandardError { get; set; } 

        public string QuoteConfirmationView_ReferenceNumber { get; set; } 

        public string ChartTemplateProperty_Group_Colors { get; set; } 

        public string InstrumentChart_View_AutoSizeYAxis { get; set; } 

        public string MainMenu_View_TradingWindows_PendingOrders { get; set; } 

        public string ChartPropertiesConstants_Common_Show { get; set; } 

        public string PropertyItem_LineExtendings_LeftRight { get; set; } 

        public string DevStudio_MainMenu_View_DataManager { get; set; } 

        public string ChartLayerType_FibonacciRetracements { get; set; } 

        public string ClosedOrders_InstrumentColumn { get; set; } 

        public string PendingOrders_Direction_Sell { get; set; } 

        public string MessageBox_OkButton { get; set; } 

        public string WorkspaceManagement_Panel_Delete { get; set; } 

        public string MainMenu_ImportExport_OpenDataFolder { get; set; } 

        public string TradingActivityProperty_Title { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalEntryOrder { get; set; } 

        public string InstrumentPropertyAdapter_Precision { get; set; } 

        public string AdvancedRates_ContextMenu_ConditionalBuy { get; set; } 

        public string AttachedOrderView_DistanceAway { get; set; } 

        public string ContextMenuStopsAndLimitsAddAmend { get; set; } 

        public string AddTradingSystem_Title { get; set; } 

        public string NewMultipleMarketOrder { get; set; } 

        public string ChartLayerType_TrendLinesByAngle { get; set; } 

        public string GannObjectProperty_StartValue { get; set; } 

        public string Activity_ContextMenu_CopyMessages { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Color { get; set; } 

        public string OneClickOrder_DisclaimerDialog_CheckText { get; set; } 

        public string ChartPropertiesConstants_Trading_StopOrder { get; set; } 

        public string DataManager_DuplicateSeries { get; set; } 

        public string GlobalSettingsProperty_Sounds_LimitOrder { get; set; } 

        public string ChartTemplateProperty_Bars_DownBorderColor { get; set; } 

        public string GlobalSettingsProperty_IsNotificationsEnabled { get; set; } 

        public string DataInspectionProperty_Title { get; set; } 

        public string MainMenu_Environment_Skin { get; set; } 

        public string OrderCreationDialog_StopLimit_Stop { get; set; } 

        public string ToolBar_DataInspection_Description { get; set; } 

        public string AttachedTradingSystemsView_Column_Interval { get; set; } 

        public string Login_Server { get; set; } 

        public string Login_Language { get; set; } 

        public string DataSeriesPropertyAdapter_Interval { get; set; } 

        public string Command_Add { get; set; } 

        public string Watchlist_DeleteButton_Title { get; set; } 

        public string MultipleOrder_MarginReq { get; set; } 

        public string AlertsControl_Text { get; set; } 

        public string Indicators_QuickList { get; set; } 

        public string InstrumentChart_DrawingTools_Fibonacci { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_GannLine { get; set; } 

        public string InstrumentChart_IndicatorOrders_Confirm { get; set; } 

        public string Instrument_DeleteItem_ToolTip { get; set; } 

        public string MainMenu_Environment { get; set; } 

        public string AddIndicator_Title { get; set; } 

        public string InstrumentPropertyAdapter_MinAmount { get; set; } 

        public string ChartLayerType_GannLines { get; set; } 

        public string AttachedIndicators_Properties { get; set; } 

        public string Instrument_MarketStatus_Suspended { get; set; } 

        public string OpenPositions_AutoRolloverColumn_Title { get; set; } 

        public string ChartTemplateProperty_DomainGroup { get; set; } 

        public string ChartTemplateProperty_ChartObjects_Line { get; set; } 

        public string InstrumentChart_ChartSettings_ApplyTemplate { get; set; } 

        public string ChartLayerType_Parallelograms { get; set; } 

        public string ChartLayerType_Ellipses { get; set; } 

        public string IndicatorProperties_HorizontalLineTab_MoveDown { get; set; } 

        public string GlobalSettingsProperty_Markets_Interval { get; set; } 

        public string DataManagerViewModel_InvalidFileFormat { get; set; } 

        public string DataManagerViewModel_ImportFail { get; set; } 

        public string AlertsControl_Enabled { get; set; } 

        public string ImportExport_Import_ImportFromFile { get; set; } 

        public string TradingSystem_ItemCategory_User { get; set; } 

        public string AttachedOrderChangeDialog_Rate { get; set; } 

        public string MainMenu_View_Charts { get; set; } 

        public string TradingSystemListViewModel_PromptTitle { get; set; } 

        public string TradingSystemListViewModel_PromptTitle1 { get; set; } 

        public string Login_Login { get; set; } 

        public string ChooseFont_Decorations_Strikethrough { get; set; } 

        public string IndicatorOrder_DisclaimerDialog_CheckText { get; set; } 

        public string MainMenu_Help { get; set; } 

        public string ChartPropertiesConstants_Common_Font { get; set; } 

        public string CloseAllPositions_ClosedMarketsQuestion { get; set; } 

        public string ChartTemplateName_EnterTemplateName { get; set; } 

        public string InstrumentChart_View_CloneChart { get; set; } 

        public string ClosedPositions_PnlColumn { get; set; } 

        public string Chart_Symbols_Cancel { get; set; } 

        public string PropertyItemAlertCondition_CrossesLevel { get; set; } 

        public string AdvancedRatesProperty_PriceUpColor { get; set; } 

        public string InstrumentChart_PopupMenu_NewPriceAlert { get; set; } 

        public string ChooseColor_Title { get; set; } 

        public string WorkspaceManagement_Default { get; set; } 

        public string DevStudio_MainMenu_File { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Comment { get; set; } 

        public string ClosedPositions_CloseExecutedDateColumn { get; set; } 

        public string ChartLayerType_Comments { get; set; } 

        public string OpenPositions_ContextMenu_CloseMarketPositions { get; set; } 

        public string AttachedTradingSystemsView_Stop { get; set; } 

        public string PropertyItem_TradingMode_ToolTip { get; set; } 

        public string ToolBar_AddAlert_Options_Header { get; set; } 

        public string WorkspaceManagement_WorkspaceAlreadyExists { get; set; } 

        public string AsyncDialogView_ErrorTitle { get; set; } 

        public string ChartLayerType_RegressionLine { get; set; } 

        public string PropertyItem_OneClickOrder { get; set; } 

        public string PositionOrder_Amount { get; set; } 

        public string OpenPositions_StopColumn { get; set; } 

        public string DateTimePicker_EnterDate { get; set; } 

        public string PropertyItemAlertCondition_LessThanLevel { get; set; } 

        public string ChartTemplateProperty_Spread_SpreadOpacity { get; set; } 

        public string Button_Close { get; set; } 

        public string OpenPositions_BuySellColumn_Sell { get; set; } 

        public string ActivityDetailsView_TypeLabel { get; set; } 

        public string ClosedPositions_OpenBuySellColumn { get; set; } 

        public string DevStudio_MainMenu_Help_About { get; set; } 

        public string AdvancedRates_ContextMenu_EntryOco { get; set; } 

        public string MarketOrder_AttachedOrder_Rate { get; set; } 

        public string ChartTemplateProperty_GridLinesGroup { get; set; } 

        public string Watchlist_ShowAsTiles_Description { get; set; } 

        public string InstrumentChart_Scale_ZoomYOut { get; set; } 

        public string QuoteConfirmationView_SellButton { get; set; } 

        public string TradingActivity_MessageType_Confirmation { get; set; } 

        public string ChooseFont_TypographicFeature_None { get; set; } 

        public string IndicatorOrders_CrossesOperatorName { get; set; } 

        public string ChartTemplateProperty_ChartObjects_MajorLine { get; set; } 

        public string ToolBar_AddTradingSystem_Header { get; set; } 

        public string ChartTemplateProperty_BackgroundColor { get; set; } 

        public string Command_Publish { get; set; } 

        public string Login_Status_LoadingWatchlists { get; set; } 

        public string GlobalSettingsProperty_Sounds_Disconnection { get; set; } 

        public string LinesPropertiesView_Ok { get; set; } 

        public string PropertyItem_LineSources_Typical { get; set; } 

        public string ChartTemplateName_TemplateAlreadyExists { get; set; } 

        public string ClosedOrders_BuySellColumn_Buy { get; set; } 

        public string NewMultipleEntryOrder { get; set; } 

        public string PropertyItem_SymbolSize_Small { get; set; } 

        public string AccountBarView_CloseAllPositions { get; set; } 

        public string AccountBarView_CloseAllPositions_Description { get; set; } 

        public string TradingSystemEvents_Result { get; set; } 

        public string OpenPositions_DateTimeColumn { get; set; } 

        public string Watchlist_NewWatchlistButton_Description { get; set; } 

        public string PriceBarListControl_Open { get; set; } 

        public string DataInspection_Value { get; set; } 

        public string DevStudio_MainMenu_View_ErrorList { get; set; } 

        public string Command_Delete { get; set; } 

        public string GlobalSettingsProperty_Workspace_MaxVersionCount { get; set; } 

        public string ClosedOrders_ApplicabilityColumn { get; set; } 

        public string AccountInfo_ContextMenu_CloseAllPosition { get; set; } 

        public string ClosedOrders_OrderType_Limit { get; set; } 

        public string Instrument_MarketStatus_PhoneOnly { get; set; } 

        public string OpenPositionsProperty_PositivePlColor { get; set; } 

        public string CloseChart_Question { get; set; } 

        public string OpenPositions_OrderIdColumn { get; set; } 

        public string Command_Paste { get; set; } 

        public string Alert_Message_Condition_LowerOrEqual { get; set; } 

        public string DevStudio_MainMenu_File_Exit { get; set; } 

        public string TradingActivityProperty_IsAutoScrollToNew { get; set; } 

        public string TradingSystem_Amount { get; set; } 

        public string AccountInfo_Margin { get; set; } 

        public string GlobalSettingsProperty_Markets_Amount { get; set; } 

        public string IndicatorOrderDialog_Indicator { get; set; } 

        public string ImportExport_Import_ExportToFile { get; set; } 

        public string ChartTemplateName_RestoreDefaultConfirmation { get; set; } 

        public string OpenPositionMessage_Title { get; set; } 

        public string TradingSystem_ItemCategory_All { get; set; } 

        public string AttachedOrderDialog_EditMode_ByRate { get; set; } 

        public string Command_Cut { get; set; } 

        public string AlertList_PriceColumn { get; set; } 

        public string Alert_Message_Chart { get; set; } 

        public string OpenPositions_OpenColumn { get; set; } 

        public string TradingActivity_MessageType_Error { get; set; } 

        public string GannObjectProperty_GroupCalculations { get; set; } 

        public string InstrumentChart_View_QuoteView { get; set; } 

        public string OrderCreationDialog_EntryOrderTitle { get; set; } 

        public string GlobalSettingsProperty_AutoRolloverKey { get; set; } 

        public string OrderType_Stop { get; set; } 

        public string PendingOrders_Type_Stop { get; set; } 

        public string ChartTemplateProperty_Bars_Bar { get; set; } 

        public string IndicatorOrderProperty_Title { get; set; } 

        public string AdvancedRates_RelevanceColumn { get; set; } 

        public string AdvancedRates_BidSellColumn { get; set; } 

        public string IndicatorProperties_ColorStyleTab_Color { get; set; } 

        public string VectorChartLineProperty_StartDate { get; set; } 

        public string GlobalSettingsProperty_Workspace_SaveOnClose { get; set; } 

        public string MarketOrder_AttachedOrder_Guaranteed { get; set; } 

        public string ImportExport_Import_ResolutionType_Replace { get; set; } 

        public string TradingSystemEvents_Date { get; set; } 

        public string GlobalSettingsProperty_Sounds_Change { get; set; } 

        public string ToolBar_ClosedOrders_ToolTip_Header { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_GannGrid { get; set; } 

        public string ErrorListView_Titlte { get; set; } 

        public string QuoteConfirmationView_RejectButton { get; set; } 

        public string TradeMessage_Id { get; set; } 

        public string Indicator_ItemCategory_All { get; set; } 

        public string MainMenu_Help_About { get; set; } 

        public string PropertyItem_LineSources_HaLow { get; set; } 

        public string GlobalSettingsProperty_Workspace_AutoSaveTitle { get; set; } 

        public string PriceType_Ask { get; set; } 

        public string PriceType_Bid { get; set; } 

        public string PriceType_Mid { get; set; } 

        public string TickListControl_Ask { get; set; } 

        public string PropertyItem_Yes { get; set; } 

        public string ClosedPositions_CurrencyColumn { get; set; } 

        public string ChartTemplateName_ChartTemplateEditing { get; set; } 

        public string MarketOrder_ContextMenu_OpenChart { get; set; } 

        public string QuoteConfirmationView_RequestDate { get; set; } 

        public string ChartLayerType_FibonacciTimeExtensions { get; set; } 

        public string ChartInstrumentProperty_Alert_Condition { get; set; } 

        public string QuoteConfirmationView_MarketPrice { get; set; } 

        public string Properties_ContextMenu_RestoreDefaults { get; set; } 

        public string ChartShapeProperty_Group_Colors { get; set; } 

        public string ChartTemplateProperty_TextColor { get; set; } 

        public string GlobalSettingsProperty_Miscellaneous { get; set; } 

        public string InstrumentChart_View_Type { get; set; } 

        public string InstrumentChart_Print_PrintSetup { get; set; } 

        public string PropertyItem_AlertRecurrency_Always { get; set; } 

        public string ToolBar_Sell_ToolTip_Header { get; set; } 

        public string ImportExport_Import_UnsupportedFormat { get; set; } 

        public string AttachedOrderDialog_Cancel { get; set; } 

        public string DevStudio_MainMenu_Options { get; set; } 

        public string PendingOrders_BuySellColumn { get; set; } 

        public string SearchForMarket_ShowCfds { get; set; } 

        public string Command_Duplicate { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalBuy { get; set; } 

        public string GannObjectProperty_Run { get; set; } 

        public string ClosedPositions_AmountColumn { get; set; } 

        public string ToolBar_SearchForMarket_ToolTip_Description { get; set; } 

        public string AlertList_ToolBar_Edit { get; set; } 

        public string BaseOrder_TotalAmount { get; set; } 

        public string AlertList_DateTimeColumn { get; set; } 

        public string ImportExport_Import_ChooseItemsToImport { get; set; } 

        public string InstrumentChart_ChartSettings_SaveAs { get; set; } 

        public string ChartTemplateName_CantUpdatePredefined { get; set; } 

        public string ClosedOrders_OrderType_Stop { get; set; } 

        public string OpenPositionsProperty_HighlightMethod { get; set; } 

        public string TradingSystemAlertsActivity_Title { get; set; } 

        public string PriceBarListControl_Close { get; set; } 

        public string QuoteConfirmationView_QuoteExpiredMessage { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_LineExtending { get; set; } 

        public string Chart_ContextMenu_SetLabelToDefaultPosition { get; set; } 

        public string OpenPositions_ContextMenu_ClosePosition { get; set; } 

        public string MarketOrder_AttachedOrder_GuaranteedMessageForPersent { get; set; } 

        public string MarketOrder_AttachedOrder_GuaranteedMessageForMultiply { get; set; } 

        public string GlobalSettingsProperty_Sounds_Error { get; set; } 

        public string ClosedOrders_AmountColumn { get; set; } 

        public string PendingOrders_OrderType_OCO { get; set; } 

        public string Login_UserName { get; set; } 

        public string Confirmation_Header { get; set; } 

        public string Alert_Condition { get; set; } 

        public string CloseOrderMessage_Title { get; set; } 

        public string DataInspection_ValueColumn { get; set; } 

        public string InstrumentChart_Tick { get; set; } 

        public string IndicatorOrder_DisclaimerDialog_AgreeText { get; set; } 

        public string SearchForMarket_Clear { get; set; } 

        public string Instrument_MarketStatus_Normal { get; set; } 

        public string Watchlist_AddTheFollowindInstruments { get; set; } 

        public string ChartInstrumentProperty_Alert_IsEnabledKey { get; set; } 

        public string DataInspection_Time { get; set; } 

        public string MainMenu_MyAccount_AccountInformation { get; set; } 

        public string GlobalSettingsProperty_Sounds_IncomingNewsHeadline { get; set; } 

        public string PendingOrders_ContextMenu_Edit { get; set; } 

        public string CommonGridProperty_RowColor { get; set; } 

        public string PendingOrders_Direction_Buy { get; set; } 

        public string ClosePosition_Header { get; set; } 

        public string GlobalSettingsProperty_Sounds_Remove { get; set; } 

        public string PropertyItem_TradingSystemAlertsWindow { get; set; } 

        public string ChartTemplateProperty_ChartObjects_Gann_MinorLine { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_VerticalLine { get; set; } 

        public string ChooseFont_Color { get; set; } 

        public string PendingOrders_ContextMenu_Stop { get; set; } 

        public string Watchlist_ShowAsGrid_Description { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_FibonacciArc { get; set; } 

        public string ChartInstrumentProperty_Alert_Recurrency { get; set; } 

        public string Chart_Balloons_Expiry { get; set; } 

        public string PendingOrders_ExpiryColumn { get; set; } 

        public string OrderCreationDialog_OrderType_Market { get; set; } 

        public string SearchForMarket_Title { get; set; } 

        public string ClosePositionMessage_Title { get; set; } 

        public string PendingOrders_ContextMenu_Attach { get; set; } 

        public string ChartLayerType_Symbols { get; set; } 

        public string IndicatorProperties_HorizontalLineTab_Add { get; set; } 

        public string ChartPropertiesConstants_Trading_IndicatorOrder { get; set; } 

        public string ClosedPositions_ChangedDateColumn { get; set; } 

        public string InstrumentPropertyAdapter_Title { get; set; } 

        public string AccountDetailsProperty_Title { get; set; } 

        public string ChooseFont_Title { get; set; } 

        public string PropertyItem_No { get; set; } 

        public string ChartTemplateProperty_Ruler { get; set; } 

        public string IndicatorProperties_ColorStyleTab { get; set; } 

        public string MarketOrder_AttachedOrder_DistanceAway { get; set; } 

        public string Order_StopsAndLimitsRemoveAllCommand { get; set; } 

        public string ImportEnvironmentView_Success { get; set; } 

        public string Login_Status_VerifyingLoginAndPassword { get; set; } 

        public string ToolBar_AddIndicator_Description { get; set; } 

        public string SearchForMarketProperty_Title { get; set; } 

        public string IndicatorProperties_IndicatorConstantsTab { get; set; } 

        public string ClosedOrders_ChangedDateColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_ShowPercentLabels { get; set; } 

        public string VerticalLineProperty_Date { get; set; } 

        public string AdvancedRates_TimeColumn { get; set; } 

        public string InstrumentChart_MinuteSingular { get; set; } 

        public string WorkspaceManagement_Panel_Export { get; set; } 

        public string SearchForMarket_Filter_Description { get; set; } 

        public string DataInspection_Close { get; set; } 

        public string DataInspection_HaClose { get; set; } 

        public string DataInspection_HaHigh { get; set; } 

        public string DataInspection_HaLow { get; set; } 

        public string DataInspection_HaOpen { get; set; } 

        public string ChartTemplateProperty_Bars_JapaneseCandlestickFilled { get; set; } 

        public string WorkspaceManagement_NameDialog_Title { get; set; } 

        public string CommonGridProperty_TextFont { get; set; } 

        public string ToolBar_ClosedOrders_ToolTip_Description { get; set; } 

        public string SearchForMarket_In { get; set; } 

        public string TradingSystemList_KeyConfirmDelete { get; set; } 

        public string ClosedOrders_OrderIdColumn { get; set; } 

        public string ChartLayerType_IndicatorOrders { get; set; } 

        public string Login_Ok { get; set; } 

        public string MainMenu_View_DealingRates_SearchForMarket { get; set; } 

        public string InstrumentView_Order { get; set; } 

        public string Watchlist_SaveButton_Title { get; set; } 

        public string ChartTemplateProperty_Bars_UpBorderColor { get; set; } 

        public string ClosedOrders_TriggerPriceColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Parallelogram { get; set; } 

        public string Chart_Alerts_SignalSource_NotSpecified { get; set; } 

        public string IndicatorManager_CompilationFalied { get; set; } 

        public string PendingOrders_LastUpdateDateColumn { get; set; } 

        public string MainMenu_View_Workspaces_Save { get; set; } 

        public string AdvancedRates_LowColumn { get; set; } 

        public string IndicatorProperties_HorizontalLineTab_MoveUp { get; set; } 

        public string SearchForMarket_ResultStringMoreThanMax { get; set; } 

        public string MarketOrder_Amount { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Shapes_BorderStyle { get; set; } 

        public string MainMenu_View_Messages_AlertsActivity { get; set; } 

        public string ChartTemplateProperty_Domain_DomainsBackgroundColor { get; set; } 

        public string PendingOrders_Title { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Width { get; set; } 

        public string CancelOrder_Header { get; set; } 

        public string MainMenu_TradingActions_SellMarket { get; set; } 

        public string OpenOrderMessage_Title { get; set; } 

        public string AccountInfo_OpenTradeEquity { get; set; } 

        public string ChartPropertiesConstants_Trading_LimitOrder { get; set; } 

        public string IndicatorOrder_DisclaimerDialog_DontAgreeText { get; set; } 

        public string Watchlist_TradingMode_Title { get; set; } 

        public string ChartLayerType_PriceAlerts { get; set; } 

        public string ClosedOrders_CurrencyColumn { get; set; } 

        public string OpenPositions_Total { get; set; } 

        public string ClosedOrders_ToolBar_ClickToRefreshLabel { get; set; } 

        public string PendingOrders_ExpiryDateColumn { get; set; } 

        public string AdvancedRatesProperty_PriceDownColor { get; set; } 

        public string ClosedPositions_CloseOrderIdColumn { get; set; } 

        public string ImportExport_Import_ItemType_Alerts { get; set; } 

        public string ChooseFont_Capitals_Small { get; set; } 

        public string InstrumentChart_Scale_ResetY { get; set; } 

        public string ChangeIndicatorOrderTriggerValue_Value { get; set; } 

        public string OrderCreationDialog_AutoRollover { get; set; } 

        public string VectorChartLineProperty_EndDate { get; set; } 

        public string ChartShapeProperty_FillColor { get; set; } 

        public string AccountInfo_InfoColumn { get; set; } 

        public string Chart_ContextMenu_DeleteAll { get; set; } 

        public string Confirmation_Yes { get; set; } 

        public string PropertyItem_LineExtendings_Right { get; set; } 

        public string ClosedPositions_ExecutedDateColumn { get; set; } 

        public string AlertList_CommentColumn { get; set; } 

        public string InstrumentChart_PopupMenu_IndicatorSellOrder { get; set; } 

        public string TradingSystem_Properties_Title { get; set; } 

        public string ChartTemplateName_TemplateCantBeRestored { get; set; } 

        public string ToolBar_AttachedIndicators_Description { get; set; } 

        public string ChartTemplateProperty_Bars_Line { get; set; } 

        public string Button_Add { get; set; } 

        public string Watchlist_CreateNewWatchlist { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_TineMultiples { get; set; } 

        public string TradeMessagee_Market { get; set; } 

        public string ChartTemplateProperty_Trading { get; set; } 

        public string ChartLayerType_RaffRegressionChannels { get; set; } 

        public string ClosedPositions_ClosePriceColumn { get; set; } 

        public string ToolBar_Login_ToolTip_Header { get; set; } 

        public string ClosedPositions_InstrumentColumn { get; set; } 

        public string Chart_ContextMenu_DrawParallelTrendLine { get; set; } 

        public string ChartTemplateProperty_Ruler_VeriticalRulerWidth { get; set; } 

        public string Properties_Ok { get; set; } 

        public string PositionOrder_Price { get; set; } 

        public string CloseAllPositions_Question { get; set; } 

        public string SearchForMarket_InAllMarkets { get; set; } 

        public string WatchlistProperty_Title { get; set; } 

        public string ImportExport_Import_SelectDataToImport { get; set; } 

        public string Chart_Balloons_Direction_Buy { get; set; } 

        public string PendingOrders_AmountColumn { get; set; } 

        public string ToolBar_AttachedTradingSystems_Header { get; set; } 

        public string OpenPositions_CurrencyColumn { get; set; } 

        public string MainMenu_MyAccount_ViewTermsAndConditions { get; set; } 

        public string Instrument_OpenWatchlistsToAdd_ToolTip { get; set; } 

        public string OpenPositions_LimitColumn { get; set; } 

        public string RedCardMessage_StopFormatString { get; set; } 

        public string RedCardMessage_StopFormatString_Title { get; set; } 
 
        public string ClosedOrders_StatusColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_TrendLineByAngle { get; set; } 

        public string OpenPositions_ContextMenu_Attach { get; set; } 

        public string MessageBox_CancelButton { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_AndrewsPitchfork { get; set; } 

        public string GlobalSettingsProperty_Sounds_Startup { get; set; } 

        public string Chart_Symbols_Title { get; set; } 

        public string InstrumentChart_DrawingTools_Gann { get; set; } 

        public string ChartTemplateName_DeleteConfirm { get; set; } 

        public string MarketOrder_ContextMenu_Buy { get; set; } 

        public string InstrumentChart_Scale_ZoomXOut { get; set; } 

        public string ChooseFont_DescriptiveText_Language { get; set; } 

        public string WorkspaceManagement_NameDialog_InvalidName { get; set; } 

        public string DataInspection_Title { get; set; } 

        public string InstrumentChart_Print_SaveAsImage { get; set; } 

        public string MainMenu_MyAccount { get; set; } 

        public string ChartLayerType_Positions { get; set; } 

        public string TradingSystem_TradingParams { get; set; } 

        public string AttachedOrderBallonProperty_LimitOrder { get; set; } 

        public string AdvancedRates_MarketColumn { get; set; } 

        public string Chart_ContextMenu_DeleteComment { get; set; } 

        public string ClosedPositions_OpenAmountColumn { get; set; } 

        public string ImportExport_Import_Cancel { get; set; } 

        public string PendingOrders_ContextMenu_RemoveAll { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Labels { get; set; } 

        public string PriceBarListControl_LowGreterHigh { get; set; } 

        public string PriceBarListControl_PriceGreaterZero { get; set; } 

        public string PriceBarListControl_DateExists { get; set; } 

        public string GlobalSettingsProperty_Sounds_PositionOpen { get; set; } 

        public string MainMenu_View_TradingWindows { get; set; } 

        public string QuoteConfirmationView_AwaitingQuoteMessage { get; set; } 

        public string ToolBar_Workspaces_Save_Description { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_HorizontalLine { get; set; } 

        public string Login_Status_LoadingLookups { get; set; } 

        public string OrderType_Limit { get; set; } 

        public string PendingOrders_Type_Limit { get; set; } 

        public string ChartLayerType_HorizontalLines { get; set; } 

        public string Error_CommunicationError { get; set; } 

        public string Command_Display { get; set; } 

        public string AdvancedRates_MarketExpiry { get; set; } 

        public string GlobalSettingsProperty_Markets { get; set; } 

        public string IndicatorOrderDialog_Title { get; set; } 

        public string ChartInstrumentProperty_Title { get; set; } 

        public string Alert_Message_Alert { get; set; } 

        public string DevStudio_MainMenu_Help { get; set; } 

        public string TradingSystem_ContextMenu_EditTradingSystemProperties { get; set; } 

        public string ImportExport_Import_HowDoYouWantToHandleConflicts { get; set; } 

        public string MainMenu_Indicators { get; set; } 

        public string AttachedOrderDialog_Submit { get; set; } 

        public string SearchForMarket_All { get; set; } 

        public string ToolBar_Workspaces_Save_Header { get; set; } 

        public string ActivityDetailsView_DescriptionLabel { get; set; } 

        public string DevStudio_MainMenu_View { get; set; } 

        public string MainMenu_View_Workspaces_WorkspaceSaved { get; set; } 
 
        public string ClosedOrders_OrderType_Trade { get; set; } 

        public string WorkspaceManagement_Question_DeleteWorkspace { get; set; } 

        public string SearchForMarket_SearchButton_Description { get; set; } 

        public string GlobalSettingsProperty_IsTradingSystemDisclaimerRequired { get; set; } 

        public string Menu_LoadTemplate { get; set; } 

        public string Menu_SaveTemplateAs { get; set; } 

        public string Menu_ChartTemplate { get; set; } 

        public string ChartTemplateList_Title { get; set; } 

        public string TradingSystemQuickList { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalSell_EntryStop { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Value { get; set; } 

        public string DataManager_Import { get; set; } 

        public string ChartTemplateProperty_Bars { get; set; } 

        public string MultipleOrder_TotalLimitAmountInvalid_ToolTip { get; set; } 

        public string PriceBarListControl_Low { get; set; } 

        public string Login_Status_LoadingMarkets { get; set; } 

        public string Login_Password { get; set; } 

        public string DataManager_ConfirmDeleteInstrument { get; set; } 

        public string OrderType_Undefined { get; set; } 

        public string OrderType_Trade { get; set; } 

        public string PendingOrders_Type_Trade { get; set; } 

        public string MainMenu_TradingActions_BuyMarket { get; set; } 

        public string ToolBar_AttachedTradingSystems_Description { get; set; } 

        public string Order_StopsAndLimitsAddCommand { get; set; } 

        public string GlobalSettingsProperty_IsIndicatorDisclaimer { get; set; }

        public string Activity_MessageDateColumn { get; set; } 

        public string OrderCreationDialog_Rate { get; set; } 

        public string ClosedPositions_OpenExecutedDateColumn { get; set; } 

        public string TradingSystem_ContextMenu_StopAutoTradingMode { get; set; } 

        public string AdvancedRates_SpreadColumn { get; set; } 

        public string ChartPropertiesConstants_Trading_Position { get; set; } 

        public string GlobalSettingsProperty_Workspace_SaveOnLogout { get; set; } 

        public string ChartTemplateProperty_Bars_HeikinAshiCandlestick { get; set; } 

        public string AttachedIndicators_Column_Name { get; set; } 

        public string ChartPropertiesConstants_Trading_Position_ProfitBorderColor { get; set; } 

        public string ToolBar_Logout_ToolTip_Description { get; set; } 

        public string Watchlist_DeleteConfirmation { get; set; } 

        public string ImportExport_Import_ChooseItemsToExport { get; set; } 

        public string SearchForMarket_ResultString { get; set; } 

        public string SearchForMarket_Search { get; set; } 

        public string ToolBar_OpenPositions_ToolTip_Description { get; set; } 

        public string ChooseFont_Disabled { get; set; } 

        public string MessageBox_Error_Title { get; set; } 

        public string ClosedPositions_ToolBar_RequestCountLabel { get; set; } 

        public string ImportExport_Import_ItemType_DesktopWorkspaces { get; set; } 

        public string InstrumentChart_WeekSingular { get; set; } 

        public string InstrumentChart_NoData { get; set; } 

        public string EditMultipleOcoOrder { get; set; } 

        public string MainMenu_View_Charts_OpenChart { get; set; } 

        public string ChartPropertiesConstants_Common_Hide { get; set; } 

        public string WorkspaceManagement_Panel_Import { get; set; } 

        public string Menu_ConfigureQuickList { get; set; } 

        public string GlobalSettingsProperty_UseTradingSystemAlertsWindow { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Symbol { get; set; } 

        public string AttachedOrders_RemovePendingOrderAttachedOrder_Question { get; set; } 

        public string PropertyItem_OrderRequestWindow { get; set; } 

        public string AttachedOrderBallonProperty_StopOrder { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_RaffRegressionChannel { get; set; } 

        public string Alert_Condition_CrossesBelow { get; set; } 

        public string AlertBallonProperty_Title { get; set; } 

        public string ChartLayerType_FibonacciArcs { get; set; } 

        public string NewMultipleOcoOrder { get; set; } 

        public string AdvancedRates_ContextMenu_Sell { get; set; } 

        public string Instrument_MarketStatus_Indicative { get; set; } 

        public string ChooseColor_Button_Cancel { get; set; } 

        public string Alert_Condition_CrossesAbove { get; set; } 

        public string Chart_Balloons_Price { get; set; } 

        public string ChartTemplateName_Cancel { get; set; } 

        public string RedCardMessage_InstructionFormatString { get; set; } 

        public string RedCardMessage_InstructionFormatString_Title { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Float { get; set; } 

        public string ChartTemplateProperty_Spread { get; set; } 

        public string AttachedTradingSystemsView_Start { get; set; } 

        public string AttachedIndicators_Column_Description { get; set; } 

        public string GlobalSettingsProperty_Sounds_InsufficientFunds { get; set; } 

        public string AdvancedRates_AskBuyColumn { get; set; } 

        public string PositionOrder_Stop { get; set; } 

        public string MainMenu_View_Workspaces_WorkspaceNameIsToLong { get; set; } 

        public string GlobalSettingsProperty_Sounds_EntryLimitSellOrder { get; set; } 

        public string ChartPropertiesConstants_Common_LineColor { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Channels_LineSource { get; set; } 

        public string OrderEntry_Amount_OutOfRange { get; set; } 

        public string MainMenu_Markets { get; set; } 

        public string OpenPositions_ContextMenu_CloseAllPosition { get; set; } 

        public string InstrumentChart_PopupMenu_Sell { get; set; } 

        public string GlobalSettingsProperty_Sounds_EntryStopSellOrder { get; set; } 

        public string TradingSystem_ItemCategory_FrequentlyUsed { get; set; } 

        public string IndicatorManager_CompilationSucceeded { get; set; }

        public string ChartLayerType_FibonacciChannels { get; set; } 

        public string Alert_Condition_HigherOrEqual { get; set; } 

        public string Dialog_Ok { get; set; } 

        public string OrderCreationDialog_Direction { get; set; } 

        public string ChartTemplateProperty_LineStyle { get; set; } 

        public string TradingSystemsViewModel_OnlyOneStrategy { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_EquidistantChannel { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_FibonacciExpansion { get; set; } 

        public string ClosedPositions_Total { get; set; } 

        public string GannObjectProperty_StartDate { get; set; } 

        public string MainMenu_Windows_SwitchWindow { get; set; } 

        public string StopLimitOrder_Title { get; set; } 

        public string DataInspection_DataColumn { get; set; } 

        public string MarketOrder_AutoRollover { get; set; } 

        public string MarketOrder_Title { get; set; } 

        public string ClosedOrders_BuySellColumn_Sell { get; set; } 

        public string MarketOrder_ContextMenu_ConditionalSell { get; set; } 

        public string InstrumentChart_None { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_DrawFullArc { get; set; } 

        public string GlobalSettingsProperty_Sounds_Trading { get; set; } 

        public string OpenPositions_Title { get; set; } 

        public string GlobalSettingsProperty_Sounds_EntryLimitBuyOrder { get; set; } 

        public string ChartPropertiesConstants_Trading_AttachedOrder { get; set; } 

        public string QuoteConfirmationView_BuyButton { get; set; } 

        public string ToolBar_AttachedIndicators_Header { get; set; } 

        public string ChartPropertiesConstants_Common_Visibility { get; set; } 

        public string Chart_Indicators_AddIndicator { get; set; } 

        public string PendingOrders_ParentIdColumn { get; set; } 

        public string InstrumentChartViewModel_TsIsStarted { get; set; } 

        public string InstrumentChartViewModel_ChangeIntervalOnRunningTS { get; set; } 

        public string SelectItemView_Category { get; set; } 

        public string Chart_ContextMenu_Properties { get; set; } 

        public string Alert_Condition_Crosses { get; set; } 

        public string DockingService_CloseChartsWithTradingSystem { get; set; } 

        public string OrderCreationDialog_OrderType_Oco { get; set; } 

        public string ChartShapeProperty_LabelVisibility { get; set; } 

        public string DataManager_ConfirmDeleteSeries { get; set; } 

        public string ToolBar_SearchForMarket_ToolTip_Header { get; set; } 

        public string Command_Compile { get; set; } 

        public string TradingSystemAlerts_CreationDate { get; set; } 

        public string EditMultipleEntryOrder { get; set; } 

        public string WorkspaceManagement_NameDialog_Ok { get; set; } 

        public string TradingSystems_QuickList { get; set; } 

        public string PropertyAdapterViewModelBase_Name { get; set; } 

        public string MainMenu_Charts_Options_Interval { get; set; } 

        public string MainMenu_Charts_Options_PriceType { get; set; } 

        public string Chart_Balloons_Amount { get; set; } 

        public string Order_StopsAndLimits { get; set; } 

        public string MainMenu_View_Messages_TradingActivity { get; set; } 

        public string InstrumentChart_DrawingTools_Shapes { get; set; } 

        public string PropertyItem_LineExtendings_None { get; set; } 

        public string QuoteConfirmationView_MarketName { get; set; } 

        public string ChartPropertiesConstants_Trading_Position_LossLabelColor { get; set; } 

        public string GlobalSettingsProperty_Sounds { get; set; } 

        public string ChartLayerType_Triangles { get; set; } 

        public string TickListControl_Bid { get; set; } 

        public string QuoteConfirmationView_Title { get; set; } 

        public string Alert_Price { get; set; } 

        public string IndicatorOrder_DisclaimerDialog_Title { get; set; } 

        public string ErrorList_Text { get; set; } 

        public string GlobalSettingsProperty_Sounds_PositionClose { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalSell { get; set; } 

        public string OpenPositions_BuySellColumn { get; set; } 

        public string Chart_Balloons_GuaranteedStop { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Lines { get; set; } 

        public string IndicatorOrderDialog_Value { get; set; } 

        public string EditMultipleMarketOrder { get; set; } 

        public string ImportExport_Import_ResolutionType_DoNoting { get; set; } 

        public string Properties_Cancel { get; set; } 

        public string ChooseFont_Enabled { get; set; } 

        public string Alert_Comment { get; set; } 

        public string ImportExport_Import_Import { get; set; } 

        public string ChartLayerType_Indicators { get; set; } 

        public string OrderCreationDialog_OrderType_Entry { get; set; } 

        public string ItemCategory_All { get; set; } 

        public string TradingSystem_ContextMenu_DeleteTradingSystem { get; set; } 

        public string ClosePosition_Question { get; set; } 

        public string AccountInfo_TradingResource { get; set; } 

        public string MainMenu_View_Messages { get; set; } 

        public string LinesPropertiesView_Cancel { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_TrendLine { get; set; } 

        public string ChartPropertiesConstants_Trading_PriceAlert { get; set; } 

        public string Confirmation_No { get; set; } 

        public string MessageBox_Prompt_Title { get; set; } 

        public string Instrument_OpenChart_ToolTip { get; set; } 

        public string PendingOrders_StopColumn { get; set; }

        public string IndicatorOrderDialog_Direction { get; set; } 

        public string AdvancedRates_ToolBar_TradingMode { get; set; } 

        public string ClosedOrders_OrderTypeColumn { get; set; } 

        public string MainMenu_View_Workspaces_SaveAs { get; set; } 

        public string PendingOrders_BasisColumn { get; set; } 

        public string MainMenu_Alerts { get; set; } 

        public string ChartPropertiesConstants_Common_BorderColor { get; set; } 

        public string Alert_Message_Chart_Object { get; set; } 

        public string AccountInfo_Currency { get; set; } 

        public string PropertyItem_SymbolSize_Big { get; set; } 
 
        public string AdvancedRatesProperty_ArrowUpColor { get; set; } 

        public string ChartTemplateProperty_Bars_UpColor { get; set; } 

        public string PropertyItem_LineSources_HaHigh { get; set; } 

        public string ChartTemplateProperty_Spread_SpreadColor { get; set; } 

        public string InstrumentChart_Scale_ZoomXIn { get; set; } 

        public string Watchlist_SaveButton_Description { get; set; } 

        public string Properties_ContextMenu_Edit { get; set; } 

        public string ChangeIndicatorOrderTriggerValue_Title { get; set; } 

        public string ChartLayerType_VerticalLines { get; set; } 

        public string MarketOrder_ContextMenu_EntryLimit { get; set; } 

        public string GlobalSettingsProperty_Workspace_AutoSaveInterval { get; set; } 

        public string IndicatorOrderDialog_Output { get; set; } 

        public string ChartTemplateProperty_SplitterColor { get; set; } 

        public string GlobalSettingsProperty_Title { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_StandardErrorChannel { get; set; } 

        public string RedCardMessage_OrderFormatString { get; set; } 

        public string RedCardMessage_OrderFormatString_Title { get; set; } 

        public string ChartPropertiesConstants_Trading_Position_LossBorderColor { get; set; } 

        public string ToolBar_Login_ToolTip_Description { get; set; } 

        public string DataManager_EditInstrument { get; set; } 

        public string WorkspaceManagement_Panel_Rename { get; set; } 

        public string GlobalSettingsProperty_General { get; set; } 

        public string DockManager_Floating { get; set; } 

        public string PriceBarListControl_CloseNotInRange { get; set; } 

        public string ToolBar_Logout_ToolTip_Header { get; set; } 

        public string AddToWatchlistsView_Title { get; set; } 

        public string TradingSystemAlerts_Name { get; set; } 

        public string PropertyItemAlertCondition_GreaterThenLevel { get; set; } 

        public string InstrumentChart_Scale_ResetX { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_RegressionLine { get; set; } 

        public string GlobalSettingsProperty_Markets_ChartType { get; set; } 

        public string Login_Cancel { get; set; } 

        public string PendingOrders_OrderIdColumn { get; set; } 

        public string HeikinAshiInspectionDataProvider_BarText { get; set; } 

        public string HeikinAshiInspectionDataProvider_Crosshair_BarText { get; set; } 

        public string PriceBarInspectionDataProvider_BarText { get; set; } 

        public string PriceBarInspectionDataProvider_Crosshair_BarText { get; set; } 

        public string PointFigurenIspectionDataProvider_BarText { get; set; } 

        public string PointFigurenIspectionDataProvider_Crosshair_BarText { get; set; } 

        public string RenkoInspectionDataProvider_BarText { get; set; } 

        public string RenkoInspectionDataProvider_Crosshair_BarText { get; set; } 

        public string CloseCodePackage_Question { get; set; } 

        public string ImportExport_Import_Browse { get; set; } 

        public string TradeMessage_Sell { get; set; } 

        public string WorkspaceManagement_Panel_ErrorDuringImport { get; set; } 

        public string GlobalSettingsProperty_FavouriteTradeAmounts { get; set; } 

        public string CommonGridProperty_AlternateColor { get; set; } 

        public string ContextMenuStopsAndLimits { get; set; }

        public string Alert_Message_Comment { get; set; }

        public string ContextMenuProcessor_DeleteAllQuestion { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_TextAlignment { get; set; } 

        public string PropertyItemAlertCondition_CrossesUnderLevel { get; set; } 

        public string RedCardMessage_Title { get; set; } 

        public string TradingActivity_Title { get; set; } 

        public string GlobalSettingsProperty_Sounds_MarginCall { get; set; } 

        public string OpenPositions_MarginReqColumn { get; set; } 

        public string AdvancedRates_TradeSizeColumn { get; set; } 

        public string Watchlist_MarketInfo_LoadingPrompt { get; set; } 

        public string ClosedPositions_BuySellColumn { get; set; } 

        public string MarketOrder_Limit { get; set; } 

        public string GlobalSettingsProperty_Sounds_Alert { get; set; } 

        public string CreateWatchlist_Title { get; set; } 

        public string ChooseFont_Normal { get; set; } 

        public string WorkspaceManagement_Panel_Switch { get; set; } 

        public string PopularMarketsProperty_Title { get; set; } 

        public string MultipleOrder_AttachedOrders_RemovalConfirmation { get; set; }

        public string ToolBar_AddAlert_Options_Description { get; set; }

        public string QuoteConfirmationView_OfferValidFor { get; set; }

        public string PendingOrders_OcoIdColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Channels_Deviation { get; set; } 

        public string ChartPropertiesConstants_Common_LineWidth { get; set; } 

        public string Indicators_DeleteConfirmation { get; set; } 

        public string MainMenu_View_TradingWindows_ClosedOrders { get; set; } 

        public string ChartLayerType_AndrewsPitchforks { get; set; } 

        public string BusyIndicator_ProcessingTradeRequest { get; set; }

        public string ToolBar_AddAlert_ToolTip_Header { get; set; }

        public string ToolBar_AddIndicator_Header { get; set; }

        public string AttachedTradingSystemsView_Column_Market { get; set; } 

        public string PropertyItemAlertCondition_GreaterOrEqualToLevel { get; set; } 

        public string InstrumentChart_PopupMenu_ConditionalBuy_EntryStop { get; set; } 

        public string ExportEnvironmentView_Success { get; set; } 

        public string Watchlist_AlreadyExists { get; set; } 

        public string MainMenu_View_TradingWindows_OpenPositions { get; set; } 

        public string GlobalSettingsProperty_Sounds_StopOrder { get; set; } 

        public string CloseMarketPositions_Question { get; set; } 

        public string Windows_ConfirmClose { get; set; }

        public string GlobalSettingsProperty_MaxBarsCount { get; set; } 

        public string AdvancedRates_ContextMenu_Buy { get; set; } 

        public string ToolBar_PendingOrders_ToolTip_Description { get; set; } 

        public string Alert_Message_Direction_Sell { get; set; } 

        public string Watchlist_DeleteButton_Description { get; set; } 

        public string AlertList_ToolBar_Delete { get; set; } 

        public string Chart_Alerts_SignalSource { get; set; } 

        public string InstrumentChart_HourSingular { get; set; } 

        public string TradingSystemEvents_ShowEmpty { get; set; } 

        public string TradingSystems_DisclaimerDialog_CheckText { get; set; } 

        public string Alert_Message_Condition_CrossedAbove { get; set; } 

        public string PendingOrders_StatusColumn { get; set;} 

        public string ChartLayerType_TrendLines { get; set; } 

        public string MultipleOrder_OrderId { get; set; } 

        public string Watchlist_PleaseEnterName { get; set; } 

        public string DataInspection_DetailsColumn { get; set; } 

        public string ChartTemplateProperty_Bars_OhlcBar { get; set; }

        public string TradingActivity_MessageType_Information { get; set; } 

        public string DataInspection_Open { get; set; } 

        public string GlobalSettingsProperty_Sounds_EntryStopBuyOrder { get; set; } 

        public string InstrumentChart_PopupMenu_IndicatorBuyOrder { get; set; } 

        public string PendingOrders_ContextMenu_Limit { get; set; } 

        public string About_Ok { get; set; } 
 
        public string ErrorList_Line { get; set; } 

        public string CodePackage_ReadOnly { get; set; }

        public string ErrorList_File { get; set; } 

        public string ToolBar_ClosedPositions_ToolTip_Header { get; set; } 

        public string IndicatorProperties_HorizontalLineTab { get; set; } 

        public string ToolBar_AddTradingSystem_Description { get; set; } 

        public string WorkspaceManagement_NameDialog_Cancel { get; set; } 

        public string AlertsActivityProperty_Title { get; set; } 

        public string PropertyItem_LineSources_HaOpen { get; set; } 

        public string MultipleOrder_OrderType { get; set; } 

        public string ChartLayerType_GannGrids { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Transparency { get; set; } 

        public string InstrumentChart_DrawingTools_SelectTool { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Percentage { get; set; } 

        public string InstrumentChart_Scale { get; set; } 

        public string Instrument_MarketStatus_Closed { get; set; } 

        public string PropertyItem_StringAlignment_Far { get; set; } 

        public string MarketOrder_Direction_Sell { get; set; } 

        public string PositionBallonProperty_Position { get; set; } 

        public string TradingSystems_DisclaimerDialog_AgreementText { get; set; } 

        public string MainMenu_View_Workspaces_ManageDesktops { get; set; } 

        public string AttachedPendingOrdersChangeDialogViewModel_EmptyStopLimitValue { get; set; } 

        public string PropertyItem_HighlightMethod_Background { get; set; } 

        public string ChartTemplateProperty_Autoscroll { get; set; } 

        public string ChartLayerType_GannFans { get; set; } 

        public string ChartTemplateProperty_Bars_JapaneseCandlestickHollow { get; set; } 

        public string AlertsActivity_Title { get; set; } 

        public string ClosedPositions_CloseBuySellColumn { get; set; } 

        public string ChartPropertiesConstants_Common_LabelColor { get; set; } 

        public string MultipleOrder_Price { get; set; } 

        public string OpenPositions_CloseColumn { get; set; } 

        public string OpenPositions_CurrentColumn { get; set; } 

        public string OpenPositions_BreakevenPriceColumn { get; set; } 

        public string OrderCreationDialog_OcoOrderTitle { get; set; } 

        public string PropertyItem_HighlightMethod_OrderType { get; set; } 

        public string AccountInfo_ValueColumn { get; set; } 

        public string ErrorList_Number { get; set; } 

        public string ErrorList_Category { get; set; } 

        public string AlertList_Title { get; set; } 

        public string ImportExport_Export_Title { get; set; } 

        public string Indicator_ItemCategory_QuickList { get; set; } 

        public string TradeMessage_Buy { get; set; } 

        public string ChartPropertiesConstants_Common_FillColor { get; set; } 

        public string GoodTillCancelled { get; set; } 

        public string DataManager_DeleteInstrument { get; set; } 

        public string PendingOrders_OrderType_Single { get; set; } 

        public string TradingSystems_DeleteConfirmation { get; set; } 

        public string ChartTemplateProperty_Spread_BaloonLineColor { get; set; } 

        public string ImportExport_Import_Export { get; set; } 

        public string ClosedPositionsProperty_Title { get; set; } 

        public string TradingSystem_ContextMenu_ViewTradingSystemEvents { get; set; } 

        public string DevStudio_MainMenu_Options_Language { get; set; } 

        public string OrderCreationDialog_Amount { get; set; } 

        public string SearchForMarket_ShowOptionsMarkets { get; set; } 

        public string ClosedPositions_CloseAmountColumn { get; set; } 

        public string Alert_Market { get; set; } 

        public string Instrument_ShowInfo_ToolTip { get; set; } 

        public string MainMenu_Windows { get; set; } 

        public string InstrumentChart_Print { get; set; } 

        public string AttachedIndicators_Delete { get; set; } 

        public string DataInspection_Date { get; set; } 

        public string ChooseFont_FontFamily { get; set; } 

        public string IndicatorProperties_HorizontalLineTab_Value { get; set; } 

        public string PropertyItem_AlertRecurrencys_Once { get; set; } 

        public string StopAndLimit_Limit { get; set; } 

        public string MarketOrder_ContextMenu_Sell { get; set; } 

        public string InstrumentView_Quantity { get; set; } 

        public string Chart_Balloons_Stop { get; set; } 

        public string AttachedTradingSystemsView_Column_Status { get; set; } 

        public string AttachedIndicators_Title { get; set; } 

        public string MainMenu_View_Charts_RecentCharts { get; set; } 

        public string ClosedPositions_ToolBar_SubmitButton { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_BaseScale { get; set; } 

        public string AdvancedRates_HighColumn { get; set; } 

        public string DevStudio_MainMenu_Options_Skin { get; set; } 

        public string ChartTemplateProperty_ChartObjects { get; set; } 

        public string Alert_Ok { get; set; } 

        public string AdvancedRates_ContextMenu_EntryStop { get; set; } 

        public string AdvancedRates_ToolBar_OrderRequestWindow { get; set; } 

        public string PendingOrders_ContextMenu_Remove { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Shapes_BorderWidth { get; set; } 

        public string PendingOrders_ContextMenu_Change { get; set; } 

        public string FileName_None { get; set; } 

        public string CancelAllOrders_Question { get; set; } 

        public string OpenPositionsProperty_Title { get; set; } 

        public string StopAndLimit_Stop { get; set; } 

        public string Properties_NumericUpDown_Default { get; set; } 

        public string ChooseFont_Size { get; set; } 

        public string ToolBar_Workspaces_Manage_Description { get; set; } 

        public string DataManager_DisplayOnChart { get; set; } 

        public string AccountInfo_MarginIndicator { get; set; } 

        public string PropertyItem_LineExtendings_Left { get; set; } 

        public string MarketOrder_AttachedOrder_RateEmpty_Error { get; set; } 

        public string Watchlist_MarketInfo_Title { get; set; } 

        public string Dialog_Cancel { get; set; } 

        public string GlobalSettingsProperty_TradingMode { get; set; } 

        public string ChooseFont_DescriptiveText_Description { get; set; } 

        public string PendingOrders_LimitColumn { get; set; }

        public string AlertList_SellBuyColumn { get; set; } 

        public string AccountInfo_Cash { get; set; } 

        public string DataInspection_High { get; set; } 

        public string PropertyItem_LineSources_Low { get; set; } 

        public string ClosedPositions_OrderIdColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_GannFan { get; set; } 

        public string Chart_ContextMenu_RestoreDefault { get; set; } 

        public string ChooseFont_Decorations_Underline { get; set; } 

        public string PropertyItemAlertCondition_LessOrEqualToLevel { get; set; } 

        public string Command_Export { get; set; } 

        public string Alert_Condition_Lower { get; set; } 

        public string ClosedPositions_BuySellColumn_Sell { get; set; } 

        public string PendingOrdersProperty_LimitColor { get; set; } 

        public string InstrumentChart_View { get; set; } 

        public string ChartPropertiesConstants_Trading_LabelColor { get; set; } 

        public string ClosedPositions_ToolBar_ClickToRefreshLabel { get; set; } 

        public string PendingOrdersProperty_HighlightMethod { get; set; } 

        public string InstrumentChart_View_AutoScroll { get; set; } 

        public string IndicatorList_KeyConfirmDelete { get; set; } 

        public string InstrumentChart_PopupMenu_ChartProperties { get; set; } 
 
        public string DataManger_PromptNewSeriesName { get; set; } 

        public string DataManger_PromptNewSeriesNameTitle { get; set; } 

        public string PropertyItem_LineSources_Close { get; set; } 

        public string PropertyItem_StringAlignment_Center { get; set; } 

        public string Login_ConnectionError { get; set; } 

        public string OpenPositions_AmountColumn { get; set; } 

        public string AlertsControl_Sound { get; set; } 

        public string ClosePosition_ClosePrice { get; set; } 

        public string CodePackage_Unpublished { get; set; } 

        public string OpenPositionsProperty_NegativePlColor { get; set; } 

        public string InstrumentChart_ChartSettings_ManageTemplates { get; set; } 

        public string InstrumentView_Change { get; set; } 

        public string AccountBarView_RemoveAllOrders { get; set; } 

        public string AccountBarView_RemoveAllOrders_Description { get; set; } 

        public string IndicatorManager_CompilationStarted { get; set; } 

        public string Alert_Direction_Buy { get; set; } 

        public string MainMenu_View_Workspaces { get; set; } 

        public string ActivityDetailsView_Title { get; set; } 

        public string OpenPositions_ContextMenu_Remove { get; set; } 

        public string MainMenu_View_Charts_CloneChart { get; set; } 

        public string GlobalSettingsProperty_Sounds_Position { get; set; } 

        public string MainMenu_ImportExport { get; set; } 

        public string PropertyItem_LineSources_HaClose { get; set; } 

        public string ToolBar_PopularMarkets_ToolTip_Header { get; set; } 

        public string ChartTemplateList_Buttons_Rename { get; set; } 

        public string ChooseFont_Preview { get; set; } 

        public string IndicatorOrderDialog_Instrument { get; set; } 

        public string IndicatorOrder_DisclaimerDialog_AgreementText { get; set; }

        public string ChartTemplateProperty_FillColor { get; set; } 

        public string ChartTemplateList_Buttons_Delete { get; set; } 

        public string InstrumentChart_View_DomainPeriod { get; set; } 

        public string OneClickOrder_DisclaimerDialog_AgreementText { get; set; } 

        public string InstrumentChart_DrawingTools { get; set; } 

        public string InstrumentView_Sell { get; set; } 

        public string ChartTemplateList_Buttons_Edit { get; set; } 

        public string Chart_ContextMenu_Delete { get; set; } 

        public string Watchlist_ShowAsTiles_Title { get; set; } 

        public string Alert_Cancel { get; set; } 

        public string DockManager_AutoHide { get; set; } 

        public string MarketOrder_ContextMenu_EntryStop { get; set; } 

        public string ContextMenuStopsAndLimitsRemoveAll { get; set; } 

        public string Watchlist_ShowAsGrid_Title { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_FibonacciTimeExtension { get; set; } 

        public string AccountInfo_ContextMenu_RemoveAllOrders { get; set; } 

        public string ChartPropertiesConstants_ChartObjects__GannFan { get; set; } 

        public string Alert_Message_Direction_Buy { get; set; } 

        public string MainMenu_TradingSystems { get; set; } 

        public string MarketOrder_AmountEmpty_Error { get; set; } 

        public string ClosedOrders_ToolBar_SubmitButton { get; set; } 

        public string SearchForMarket_SearchButton_Title { get; set; } 

        public string Chart_Balloons_Type { get; set; } 

        public string PriceBarListControl_OpenNotInRange { get; set; } 

        public string ChartInstrumentProperty_Alert { get; set; } 

        public string ConfirmDeleteSelectedItems { get; set; } 

        public string Alert_Message_Condition_CrossedBelow { get; set; } 

        public string ChooseColor_Button_Ok { get; set; } 

        public string SelectItemView_Notes { get; set; } 

        public string ChartPropertiesConstants_Trading_Position_ProfitLabelColor { get; set; } 

        public string GlobalSettingsProperty_TradingDisclaimers { get; set; } 

        public string GlobalSettingsProperty_OneClickTradingFunctionality { get; set; } 

        public string GlobalSettingsProperty_OcoTradingFunc_Trades { get; set; }

        public string GlobalSettingsProperty_OcoTradingFunc_EditOrdersOnChart { get; set; }

        public string GlobalSettingsProperty_OcoTradingFunc_CancelOrders { get; set; }

        public string GlobalSettingsProperty_OcoTradingFunc_TradesTooltip { get; set; }

        public string GlobalSettingsProperty_OcoTradingFunc_EditOrdersOnChartTooltip { get; set; }

        public string GlobalSettingsProperty_OcoTradingFunc_CancelOrdersTooltip { get; set; }

        public string GlobalSettingsProperty_OcoTradingFuncDescription { get; set; }

        public string ActivityDetailsView_DateLabel { get; set; } 

        public string Alert_Message_DateTime { get; set; } 

        public string MainMenu_Charts_Options { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Ellipse { get; set; } 

        public string ChartPropertiesConstants_ChartObjects__GannGrid { get; set; } 

        public string ChartTemplateList_Buttons_RestoreDefault { get; set; } 

        public string Button_Ok { get; set; } 

        public string ToolBar_PopularMarkets_ToolTip_Description { get; set; } 

        public string ChartTemplateProperty_Spread_BaloonBackgroundColor { get; set; } 

        public string PositionOrder_Limit { get; set; } 

        public string InstrumentChart_UnknownMarket { get; set; } 

        public string DataSeriesPropertyAdapter_Title { get; set; } 

        public string TradingSystemOrderTracker_SystemStoppageMessage { get; set; } 

        public string MainMenu_Environment_Language { get; set; } 

        public string DockManager_Dockable { get; set; } 

        public string ChooseFont_Typeface { get; set; } 

        public string PendingOrders_RateColumn { get; set; } 

        public string PropertyItem_SymbolSize_Normal { get; set; } 

        public string OrderCreationDialog_MarginReq { get; set; } 

        public string InstrumentChart_View_GridLines { get; set; } 

        public string DeleteAlert_Question { get; set; } 

        public string AdvancedRatesProperty_IsMarketHighlightVisible { get; set; } 

        public string MainMenu_View_TradingWindows_ClosedPositions { get; set; } 

        public string MainMenu_View_PerformanceAnalytics { get; set; } 

        public string ToolBar_Buy_ToolTip_Header { get; set; } 

        public string Chart_Layers { get; set; } 

        public string ChartInstrumentProperty_Alert_Sound { get; set; } 

        public string IndicatorOrder_ContextMenu_RemoveOrder { get; set; } 

        public string About_Title { get; set; } 

        public string IndicatorListViewModel_PromptTitle { get; set; } 

        public string IndicatorListViewModel_PromptTitle1 { get; set; } 

        public string FontChooser_Default { get; set; }

        public string DataInspection_Low { get; set; } 

        public string ToolBar_OpenPositions_ToolTip_Header { get; set; } 

        public string PriceBarListControl_Date { get; set; } 

        public string TradingSystem_AlertsTab { get; set; } 

        public string Alert_Message_Condition_Higher { get; set; } 

        public string PropertyItemAlertCondition_CrossesOverLevel { get; set; } 

        public string OrderCreationDialog_OrderType { get; set; } 

        public string Activity_MessageColumn { get; set; } 

        public string InstrumentChart_LoadingData { get; set; } 

        public string ClosedPositions_PnlCurrencyColumn { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Triangle { get; set; } 

        public string ToolBar_Charts_OpenWatchlist_Description { get; set; } 

        public string QuoteConfirmationView_OfferedPrice { get; set; } 

        public string AlertList_SellBuyColumn_Sell { get; set; } 

        public string ChartLayerType_TradingSystems { get; set; } 

        public string InstrumentChart_Print_Print { get; set; } 

        public string PropertyItem_HighlightMethod_Pl { get; set; } 

        public string InstrumentChart_DaySingular { get; set; } 

        public string InstrumentChart_DayPlural { get; set; } 

        public string InstrumentChart_MonthlySingular { get; set; } 

        public string InstrumentChart_YearlySingular { get; set; } 

        public string GoodForDay { get; set; } 

        public string MarketOrder_Stop { get; set; } 

        public string AdvancedRates_ToolBar_OneClickOrder_Description { get; set; } 

        public string InstrumentChart_HourPlural { get; set; } 

        public string PropertyItem_LineSources_Median { get; set; } 

        public string LinesPropertiesPicker_Define { get; set; } 

        public string ChartLayerType_StandardDeviationChannels { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_FibonacciFan { get; set; } 

        public string RedCardMessage_LimitFormatString { get; set; } 

        public string RedCardMessage_LimitFormatString_Title { get; set; } 

        public string TradingSystemList_Titlte { get; set; } 

        public string MainMenu_MyAccount_Login { get; set; } 

        public string Alert_SetAsDefault { get; set; } 

        public string UpdatePositionMessage_Title { get; set; } 

        public string StopLimitOrder_Rate { get; set; } 

        public string AdvancedRates_ContextMenu_EntryLimit { get; set; } 

        public string AlertList_MarketColumn { get; set; } 

        public string DataManager_AddSeries { get; set; } 

        public string MainMenu_TradingActions { get; set; } 

        public string DataManager_DeleteSeries { get; set; } 

        public string Activity_ContextMenu_SaveMessages { get; set; } 

        public string ChartLayerType_EquidistantChannels { get; set; } 

        public string OpenPositions_AutoRolloverColumn_Yes { get; set; } 

        public string OpenPositions_OTEColumn { get; set; } 

        public string AlertList_SellBuyColumn_Buy { get; set; } 

        public string MultipleOrder_Direction { get; set; } 

        public string InstrumentChart_Scale_ResetAll { get; set; } 

        public string ClosedOrders_BuySellColumn { get; set; } 

        public string Command_Edit { get; set; } 

        public string Command_View { get; set; } 

        public string AttachedOrders_RemovePositionAttachedOrders_Question { get; set; } 

        public string MainMenu_View { get; set; } 

        public string DataManager_AddInstrument { get; set; } 

        public string Watchlist_Title { get; set; } 

        public string ChartInstrumentProperty_Alert_Comment { get; set; }

        public string ChartPropertiesConstants_ChartObjects_FibonacciRetracement { get; set; }

        public string OpenPositions_AutoRolloverColumn_No { get; set; } 

        public string AdvancedRates_ContextMenu_ConditionalSell { get; set; } 

        public string Command_Save { get; set; } 

        public string ChartLayerType_FibonacciExpansions { get; set; } 

        public string GoodTillDate { get; set; } 

        public string IndicatorList_Titlte { get; set; } 

        public string ToolBar_Charts_OpenChart_Header { get; set; } 

        public string Chart_ContextMenu_DeleteIndicator { get; set; } 

        public string ChartTemplateName_Ok { get; set; } 

        public string AdvancedRatesProperty_IsPriceHighlightVisible { get; set; } 

        public string DevStudio_MainMenu_View_TradingSystemList { get; set; } 

        public string PropertyItem_StringAlignment_Near { get; set; } 

        public string MultipleOrder_GoodTill { get; set; } 

        public string IndicatorProperties_ColorStyleTab_Style { get; set; } 

        public string PendingOrdersProperty_Title { get; set; } 

        public string ChartLayerType_PendingOrders { get; set; } 

        public string MarketOrder_Direction_Buy { get; set; } 

        public string PriceBarListControl_High { get; set; } 

        public string ImportExport_Import_Title { get; set; } 

        public string CommonGridProperty_PropertiesGroup { get; set; } 

        public string PendingOrders_TypeColumn { get; set; } 

        public string TradingSystem_ContextMenu_StartAutoTradingMode { get; set; } 

        public string InstrumentChart_Print_Preview { get; set; } 

        public string MultipleOrder_TotalStopAmountInvalid_ToolTip { get; set; } 

        public string ToolBar_Workspaces_Manage_Header { get; set; } 

        public string MainMenu_Environment_Exit { get; set; } 

        public string GlobalSettingsProperty_IsOcoDisclaimer { get; set; } 

        public string ChooseFont_Button_Ok { get; set; } 

        public string IndicatorProperties_ColorStyleTab_Width { get; set; } 

        public string Activity_MessageTypeColumn { get; set; } 

        public string GlobalSettingsProperty_Sounds_General { get; set; } 

        public string MarketOrder_BuySell { get; set; } 

        public string PropertyItem_LineSources_Open { get; set; } 

        public string Confirmation_Cancel { get; set; } 

        public string IndicatorQuickList { get; set; } 

        public string VectorChartLineProperty_StartValue { get; set; } 

        public string PendingOrdersProperty_EntryLimitColor { get; set; } 

        public string Activity_ContextMenu_ClearMessages { get; set; } 

        public string TradingSystemAlerts_Market { get; set; } 

        public string IndicatorProperties_HorizontalLineTab_Delete { get; set; } 

        public string ChooseFont_Button_Cancel { get; set; } 

        public string MainMenu_ImportExport_Export { get; set; } 

        public string OpenPositions_ContextMenu_Stop { get; set; } 

        public string Watchlist_NewWatchlistButton_Title { get; set; } 

        public string OpenPositions_ContextMenu_Edit { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_FibonacciChannel { get; set; } 

        public string WorkspaceManagement_Panel_Clone { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_Style { get; set; } 

        public string InstrumentChart_MinutePlural { get; set; } 

        public string DataInspection_NA { get; set; } 

        public string ClosedPositions_OpenPriceColumn { get; set; } 

        public string ChartTemplateName_ChartProperties { get; set; } 

        public string ToolBar_DataInspection_Header { get; set; } 

        public string Text_More { get; set; } 

        public string ClosedPositionsView_SumOpenAmounts_Tooltip { get; set; } 

        public string ClosedPositionsView_SumOpenPrice_Tooltip { get; set; } 

        public string MainMenu_CopyPrices { get; set; } 

        public string MainMenu_CopyPrices_SelectByDateRange { get; set; } 

        public string Text_Date { get; set; } 

        public string Text_Time { get; set; } 

        public string Text_Open { get; set; } 

        public string Text_Close { get; set; } 

        public string Text_High { get; set; } 

        public string Text_Low { get; set; } 

        public string MainMenu_CopyPrices_SelectEntireDateRange { get; set; } 

        public string ChangePassword_Title { get; set; } 

        public string ResetPassword_Title { get; set; } 

        public string UpdateDetails_Title { get; set; } 

        public string Funding_Title { get; set; } 

        public string Withdrawal_Title { get; set; } 

        public string ViewStatements_Title { get; set; } 

        public string SelectDataSeriesViewModel_Title { get; set; } 

        public string CreateDataSeries { get; set; } 

        public string InstrumentInfo { get; set; } 

        public string TrendLineTemplate_StartEndLabelVisiblity { get; set; } 

        public string TrendLineTemplate_AbsoluteChangeLabelVisiblity { get; set; } 

        public string TrendLineTemplate_PercentChangeLabelVisiblity { get; set; } 

        public string TrendLineByAngleTemplate_AngleLabelVisibility { get; set; } 

        public string MultipleOrder_Hedge { get; set; } 

        public string MultipleOrder_HedgeInfo { get; set; } 

        public string CommandLine_InvalidPassword { get; set; } 

        public string CommandLine_UserName { get; set; } 

        public string CommandLine_InvalidServer { get; set; } 

        public string CommandLine_InvalidVersionCheck { get; set; } 

        public string GlobalSettingsProperty_AutoSwichSelectionTool { get; set; } 

        public string DevStudio_MainMenu_Edit_Undo { get; set; } 

        public string DevStudio_MainMenu_Edit_Redo { get; set; } 

        public string DevStudio_MainMenu_Edit { get; set; } 

        public string Text_File { get; set; } 

        public string DevStudio_MainMenu_File_New { get; set; } 

        public string DevStudio_MainMenu_File_Open { get; set; } 

        public string DevStudio_MainMenu_File_Print { get; set; } 

        public string DevStudio_MainMenu_File_PrintPreview { get; set; } 

        public string DevStudio_MainMenu_File_ImportVSSettings { get; set; } 

        public string DevStudio_MainMenu_Edit_Cut { get; set; } 

        public string DevStudio_MainMenu_Edit_Copy { get; set; } 

        public string DevStudio_MainMenu_Edit_Paste { get; set; } 

        public string DevStudio_MainMenu_Edit_CopyAndAppendToClipboard { get; set; } 

        public string DevStudio_MainMenu_Edit_CutAndAppendToClipboard { get; set; } 

        public string DevStudio_MainMenu_Edit_Delete { get; set; } 

        public string DevStudio_MainMenu_Edit_SelectAll { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_FormatDocument { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_FormatSelection { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_Indent { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_Outdent { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_ConvertTabsToSpaces { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_ConvertSpacesToTabs { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_TabifySelectedLines { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_UntabifySelectedLines { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_CommentLines { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_UncommentLines { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_MakeUppercase { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_MakeLowercase { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_ToggleCharacterCasing { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_Capitalize { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_DeleteHorizontalWhitespace { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_TrimTrailingWhitespace { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_DeleteLine { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_DuplicateLine { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_DeleteBlankLines { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_TransposeLines { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_TransposeWords { get; set; } 

        public string DevStudio_MainMenu_Edit_Advanced_TransposeCharacters { get; set; } 

        public string GlobalSettingsProperty_MaxEnvironmentBackupsCount { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt_CompletionList { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt_ParameterInfo { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt_QuickInfo { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt_CompleteWord { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt_InsertSnippet { get; set; } 

        public string DevStudio_MainMenu_Edit_IntelliPrompt_SurroundWith { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_IndicatorMarginVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_LineNumberMarginVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_OutliningMarginVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_WordWrap { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_WordWrapSymbolsVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_WhitespaceVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_RulerMarginVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_SelectionMarginVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_LineModificationMarksVisible { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_CurrentLineHighlighting { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_DelimiterHighlightingEnabled { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_CanScrollPastDocumentEnd { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_Splitting { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_CanSplitHorizontally { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_CanSplitVertically { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_HasHorizontalSplit { get; set; } 

        public string DevStudio_MainMenu_Options_TextEditor_HasVerticalSplit { get; set; } 

        public string DevStudio_MainMenu_Tools { get; set; } 

        public string DevStudio_MainMenu_Tools_Macros { get; set; } 

        public string DevStudio_MainMenu_Tools_Macros_RunRecordedMacro { get; set; } 

        public string DevStudio_MainMenu_Tools_Macros_RecordMacro { get; set; } 

        public string DevStudio_MainMenu_Tools_Macros_PauseRecording { get; set; } 

        public string DevStudio_MainMenu_Tools_Macros_CancelRecording { get; set; } 

        public string DevStudio_MainMenu_Tools_Outlining { get; set; } 

        public string DevStudio_MainMenu_Tools_CollapseToDefinitions { get; set; } 

        public string DevStudio_MainMenu_Tools_HideSelection { get; set; } 

        public string DevStudio_MainMenu_Tools_ToggleOutliningExpansion { get; set; } 

        public string DevStudio_MainMenu_Tools_ToggleAllOutliningExpansion { get; set; } 

        public string DevStudio_MainMenu_Tools_StartAutomaticOutlining { get; set; } 

        public string DevStudio_MainMenu_Tools_StopOutlining { get; set; } 

        public string DevStudio_MainMenu_Tools_StopHidingCurrent { get; set; }

        public string AccountInfo_Account { get; set; } 

        public string OrderApplicability_GoodTillDate { get; set; } 

        public string OrderApplicability_GoodTillCancelled { get; set; } 

        public string OrderApplicability_GoodForDay { get; set; } 

        public string Text_ChangingAccount { get; set; } 

        public string Text_TicketID { get; set; } 

        public string AdvantageWeb_Title { get; set; } 

        public string ClosedPositions_OpenTicketID { get; set; } 

        public string ClosedPositions_CloseTicketID { get; set; } 

        public string BeforeLogoutEvent_Title { get; set; } 

        public string BeforeLogoutEvent_AgreeButton { get; set; } 

        public string BeforeTradingAccountChangingEvent_Title { get; set; } 

        public string ChangingAccountConfirmation_IndicatorsOrders_Header { get; set; } 

        public string ChangingAccountConfirmation_IndicatorsOrders_Warning1 { get; set; } 

        public string ChangingAccountConfirmation_IndicatorsOrders_Warning2 { get; set; } 

        public string ChangingAccountConfirmation_RunningSystems_Header { get; set; } 

        public string ChangingAccountConfirmation_RunningSystems_Warning1 { get; set; } 

        public string ChangingAccountConfirmation_RunningSystems_Warning2 { get; set; } 

        public string BeforeTradingAccountChangingEvent_AgreeButton { get; set; } 

        public string MultipleOrder_MarginRequirement { get; set; } 

        public string MultipleOrder_PremiumRequirement { get; set; } 

        public string MultipleOrder_TradingResources { get; set; } 

        public string MultipleOrder_PreTrade { get; set; } 

        public string MultipleOrder_PostTrade { get; set; } 

        public string MultipleOrder_MarginCalculator { get; set; } 

        public string MultipleOrder_RefershTooltip { get; set; } 

        public string MultipleOrder_MarginRequirementInfo { get; set; } 

        public string MultipleOrder_PremiumRequirementInfo { get; set; } 

        public string Lot { get; set; } 

        public string Lots { get; set; } 

        public string SearchForMarket_More { get; set; } 

        public string Text_Refresh { get; set; } 

        public string MultipleOrder_Calculate { get; set; } 

        public string OcoOrderView_IfDoneInfo { get; set; } 

        public string MainMenu_Help_TechnicalSupportForums { get; set; } 

        public string Text_Offline { get; set; } 

        public string Text_Watchlist { get; set; } 

        public string MainMenu_Chart_PageSetup { get; set; }

        public string GlobalSettingsProperty_Printing { get; set; } 

        public string GlobalSettingsProperty_Printing_Margin { get; set; } 

        public string GlobalSettingsProperty_Printing_Margin_Right { get; set; } 

        public string GlobalSettingsProperty_Printing_Margin_Left { get; set; } 

        public string GlobalSettingsProperty_Printing_Margin_Bottom { get; set; } 

        public string GlobalSettingsProperty_Printing_Margin_Top { get; set; } 

        public string GlobalSettingsProperty_Printing_Margin_Units { get; set; } 

        public string MarginUnits_Centimeters { get; set; } 

        public string MarginUnits_Inches { get; set; } 

        public string GlobalSettingsProperty_Printing_PrintMode { get; set; } 

        public string GlobalSettingsProperty_Printing_TitleFont { get; set; } 

        public string PrintMode_FullColor { get; set; } 

        public string PrintMode_BlackAndWhite { get; set; } 
 
        public string ChartType_PointFigures { get; set; } 

        public string ChartType_Lines { get; set; } 

        public string ChartType_JapaneseCandlesticksFilled { get; set; } 

        public string ChartType_BarsOHLC { get; set; } 

        public string ChartType_HeikinAshiCandlesticks { get; set; } 

        public string ChartType_Bars { get; set; } 

        public string ChartType_JapaneseCandlesticksHollow { get; set; } 
 
        public string ChartType_Renko { get; set; } 

        public string RenkoInspectionDataProvider_BoxNumber { get; set; } 

        public string RenkoInspectionDataProvider_BoxHi { get; set; } 

        public string RenkoInspectionDataProvider_BoxLow { get; set; } 

        public string Text_BoxSize { get; set; } 

        public string Text_News { get; set; } 

        public string Text_ReversalAmount { get; set; } 

        public string Text_Price { get; set; } 

        public string Text_DateTime { get; set; } 

        public string NewsListView_Column_Headline { get; set; } 

        public string Text_ReadUnread { get; set; } 

        public string NewsListView_OpenArticle { get; set; } 

        public string NewsListView_MarkRead { get; set; } 

        public string NewsListView_MarkUnread { get; set; } 

        public string NewsListView_ToolbarInfo { get; set; } 

        public string Text_SizeColumnFit { get; set; } 

        public string Text_SizeAllColumnsFit { get; set; }

        public string Instrument_OpenNews_ToolTip { get; set; } 

        public string Text_Reset { get; set; } 

        public string OptionFilter_Daily { get; set; } 

        public string OptionFilter_January { get; set; } 

        public string OptionFilter_February { get; set; } 

        public string OptionFilter_March { get; set; } 

        public string OptionFilter_April { get; set; } 

        public string OptionFilter_May { get; set; } 

        public string OptionFilter_June { get; set; } 

        public string OptionFilter_July { get; set; } 

        public string OptionFilter_August { get; set; } 

        public string OptionFilter_September { get; set; } 

        public string OptionFilter_October { get; set; } 

        public string OptionFilter_November { get; set; } 

        public string OptionFilter_December { get; set; } 

        public string ClosePositionsViewModel_Question { get; set; } 

        public string News_NoHeadlinesFound { get; set; } 

        public string Column_ViewMarketInformation { get; set; }

        public string Column_AddWatchToList { get; set; }

        public string Button_ShowMore { get; set; } 

        public string SearchForMarketViewModel_PendingTemplate { get; set; } 

        public string SearchForMarketViewModel_OpenPositionsTemplate { get; set; }


        public string Login_Status_CheckingForUpdate { get; set; } 

        public string VersionValidation_VersionChekError { get; set; } 

        public string VersionValidation_ButtonText_Continue { get; set; } 

        public string VersionValidation_DownloadNow { get; set; } 

        public string VersionValidation_OutOfDateMessage { get; set; } 

        public string VersionValidation_NewVersionAvailableMessage { get; set; } 

        public string Login_VersionCheck { get; set; } 

        public string InstrumentChart_ContextMenu_DeleteFrame { get; set; } 

        public string InstrumentChart_ContextMenu_FrameUp { get; set; } 

        public string InstrumentChart_ContextMenu_FrameDown { get; set; } 

        public string InstrumentChart_DeleteFarameConfirmation { get; set; } 

        public string VersionValidator_DownloadLastVersion { get; set; } 

        public string DownloadFileViewModel_RetryConfirmation { get; set; } 

        public string DealerActionTracker_AmalgamatedRejectedMessage { get; set; } 

        public string Watchlist_Label { get; set; } 

        public string SearForMarketView_Column_ShowPrices { get; set; } 

        public string DataSeriesType_Open { get; set; } 

        public string DataSeriesType_High { get; set; } 

        public string DataSeriesType_Low { get; set; } 

        public string DataSeriesType_Close { get; set; } 

        public string SearchForMarketView_ToolTip { get; set; } 

        public string OpenPositions_CurrentColumn_ToolTip { get; set; } 

        public string OpenPositions_OpenColumn_ToolTip { get; set; } 

        public string ChartTemplateProperty_HighLowZones { get; set; } 

        public string TradeHistoryOrderType_Closing { get; set; } 

        public string TradeHistoryOrderType_Opening { get; set; } 

        public string TradeHistoryOrderType_Liquidation { get; set; } 

        public string ClosedPositions_TypeColumn { get; set; } 

        public string ChartType_LineDot { get; set; } 

        public string Text_ProgrammingLanguage { get; set; } 

        public string ChartTemplateProperty_Bars_DotColor { get; set; } 

        public string ServerInfo_Practice { get; set; } 

        public string ServerInfo_Live { get; set; } 

        public string WorkspaceManagement_ImportSuccessMessage { get; set; } 

        public string ExcelBackTest_Caption { get; set; } 

        public string ExcelBackTest_ExcelRequired { get; set; } 

        public string ExcelBackTest_UnableToBackTest { get; set; } 

        public string ChartTemplateProperty_Domain_HighLine { get; set; } 

        public string ChartTemplateProperty_Domain_LowLine { get; set; } 

        public string DateTimePicker_EmptyDate_Message { get; set; } 

        public string OrderEntry_Rate_OutOfRange { get; set; } 

        public string MainMenu_SwitchWorkspaceWithTradingSystem { get; set; } 

        public string ClientMessages_Title { get; set; } 

        public string Login_Status_LoadingClientMessages { get; set; } 

        public string MainMenu_Debug { get; set; } 

        public string MainMenu_MarketSubscriptions { get; set; } 

        public string Text_ID { get; set; } 

        public string Text_Instrument { get; set; } 

        public string Text_Listeners { get; set; } 

        public string DataInspectionProperty_UseColorsForOutputVariables { get; set; } 

        public string DataInspectionProperty_TrackCursorMovements { get; set; } 

        public string DataInspectionProperty_DataValueDecimalPrecision { get; set; } 

        public string Text_SizeColumnsToFit { get; set; } 

        public string Text_AutoSizeColumnsToFit { get; set; } 

        public string MainMenu_TechincalAnalysis_TradingSystemsBuilder { get; set; } 

        public string MainMenu_TechincalAnalysis_IndicatorBuilder { get; set; } 

        public string ClientMessagesListView_MandatoryAcceptMessage { get; set; } 

        public string ClientMessagesListView_OptionalAcceptMessage { get; set; } 

        public string ClientMessagesListView_NoMessages { get; set; } 

        public string MainMenu_TechincalAnalysis_TradingSystemsBuilder_Description { get; set; } 

        public string MainMenu_TechincalAnalysis_IndicatorBuilder_Description { get; set; } 

        public string ViewCommands_Error_StartDevStudio { get; set; } 

        public string ChartTemplates_ChangeTemplateConfirmation { get; set; } 

        public string ImportExport_ItemType_CustomIndicators { get; set; } 

        public string ImportExport_ItemType_CustomStrategies { get; set; } 

        public string ImportExport_Export_ItemType_ErrorLogs { get; set; } 

        public string ImportExport_ItemType_UserSettings { get; set; } 

        public string ImportExport_ItemType_CommonSettings { get; set; }

        public string ChartTemplate_Default { get; set; } 

        public string ChartTemplate_BlackOnWhite { get; set; } 

        public string ChartTemplate_Blue { get; set; } 

        public string ChartTemplate_GreenOnBlack { get; set; } 

        public string ChartTemplate_Silver { get; set; } 

        public string ChartTemplate_Black { get; set; } 

        public string ChartTemplate_YellowOnBlack { get; set; } 

        public string ChartTemplateProperty_CrossHair_HorizontalLineCursor { get; set; } 

        public string ChartTemplateProperty_CrossHair_HorizontalLineLabel { get; set; } 

        public string ChartTemplateProperty_CrossHair_VerticalLineCursor { get; set; } 

        public string ChartTemplateProperty_CrossHair_VerticalLineLabel { get; set; } 

        public string ChartTemplateProperty_ShowHide { get; set; } 

        public string ChartTemplateProperty_ShowHide_HorizontalLine { get; set; } 

        public string ChartTemplateProperty_ShowHide_ChartToolbar { get; set; } 

        public string ChartTemplateProperty_ShowHide_StatusLine { get; set; } 

        public string ChartTemplateProperty_ShowHide_RateLine { get; set; } 

        public string ChartTemplateProperty_Labels_CurrentRate { get; set; } 

        public string GlobalSettingsProperty_Communications { get; set; } 

        public string GlobalSettingsProperty_Communications_Common { get; set; } 

        public string GlobalSettingsProperty_Communications_Common_PriceUpdateFrequency { get; set; } 

        public string PriceUpdateFrequency_RealTime { get; set; } 

        public string PriceUpdateFrequency_OneThirdSecond { get; set; } 

        public string PriceUpdateFrequency_HalfSecond { get; set; } 

        public string PriceUpdateFrequency_OneSecond { get; set; } 

        public string PriceUpdateFrequency_OneAndAHalfSecond { get; set; } 

        public string PriceUpdateFrequency_TwoSeconds { get; set; } 

        public string PriceUpdateFrequency_ThreeSeconds { get; set; } 

        public string PriceUpdateFrequency_FourSeconds { get; set; } 

        public string PriceUpdateFrequency_FiveSeconds { get; set; } 

        public string ChartTemplateProperty_Layers { get; set; } 

        public string Text_Visibility { get; set; } 

        public string ChartTemplateProperty_CrossHair_Labels { get; set; } 

        public string InstrumentChart_TradingSystemRunning { get; set; } 

        public string ChartTemlate_SaveConfirmation { get; set; }

        public string ToolBar_ActiveTradingSystems_Header { get; set; }

        public string Menu_Feedback { get; set; } 

        public string Feedback_Type { get; set; } 

        public string FeedbackType_Charts { get; set; } 

        public string FeedbackType_Design { get; set; } 

        public string FeedbackType_NewIdeas { get; set; } 

        public string FeedbackType_WhatIsMissing { get; set; } 

        public string FeedbackType_Other { get; set; } 

        public string Feedback_SelectType { get; set; } 

        public string Feedback_SuccessText { get; set; } 

        public string Feedback_TypeIsEmpty { get; set; } 

        public string Feedback_CommentsIsEmpty { get; set; } 

        public string ToolBar_TradingSystemsBuilder_Description { get; set; } 

        public string OpenPositions_ClosePositionForClosedMarket { get; set; } 

        public string OpenPositionsView_AmalgamatePositions { get; set; } 

        public string UpdateOrderMessage_Title { get; set; } 

        public string AlgoDeletionDisclaimer_CheckboxText { get; set; } 

        public string AlgoDeletionDisclaimer_Agreement { get; set; } 

        public string OpenPositionsProperty_PositivePlTextColor { get; set; } 

        public string OpenPositionsProperty_NegativePlTextColor { get; set; } 

        public string ChartTemplates_ChangeTemplateWarning { get; set; } 

        public string ImportExport_Import_ResolutionType_DoNoting_ToolTip { get; set; } 

        public string ManageWorkspaces_SwitchToSystem_Confirmation { get; set; } 

        public string ManageWorkspaces_SwitchToBackup_Confirmation { get; set; } 

        public string AttachedTradingSystemsView_ViewEvents { get; set; } 

        public string GridLinesColor { get; set; } 

        public string GridLinesStyle { get; set; } 

        public string LabelShadowTransparency { get; set; } 

        public string ChartProperties_Apperance_Miscelanous_AutoSizeYMinMaxBounds { get; set; } 

        public string AutoSizeYMinMaxBounds_Price { get; set; } 

        public string AutoSizeYMinMaxBounds_AllData { get; set; } 

        public string ChartProperties_Baloon_Placement { get; set; } 

        public string BaloonPlacement_Chart { get; set; } 

        public string BaloonPlacement_YAxis { get; set; } 

        public string ChartPropertiesConstants_ChartObjects_LabelAlignment { get; set; } 

        public string LabelAlignment_Left { get; set; } 

        public string LabelAlignment_Right { get; set; } 

        public string ChartProperties_RightMargin { get; set; } 

        public string RateType_High { get; set; } 

        public string RateType_Low { get; set; } 

        public string ChartProperties_Apperance_Miscelanous_ScaleOneToOne { get; set; } 

        public string Text_Watchlists { get; set; } 

        public string Text_SelectMarket { get; set; } 

        public string ProfileManager_Title { get; set; } 

        public string ProfileEditor_Title { get; set; } 

        public string ProfileManager_ProductType { get; set; } 

        public string ProfileManager_Profiles { get; set; } 

        public string ProfileManager_EditProfile { get; set; } 

        public string ProfileManager_AllocatedAccounts { get; set; } 

        public string ProfileManager_RiskMultiplier { get; set; } 

        public string ProfileManager_AccountName { get; set; } 

        public string ProfileEditor_ProfileName { get; set; } 

        public string ProfileEditor_ProfileType { get; set; } 

        public string ProfileEditor_AllocateAccounts { get; set; } 

        public string ProfileEditor_Allocated { get; set; } 

        public string ProfileEditor_Unallocated { get; set; } 

        public string MainMenu_TradingAdvisor { get; set; } 

        public string ContextMenu_ExportPdf { get; set; } 

        public string ContextMenu_ExportExcel { get; set; } 

        public string GridExport_SystemFail { get; set; } 

        public string InstrumentChart_Scale_Zoom { get; set; } 

        public string InstrumentChart_Scale_UndoZoom { get; set; } 

        public string ServerInfo_Custom { get; set; } 

        public string ManagedMessages_AcceptedMannagedTrades { get; set; } 

        public string ManagedMessages_RejectedMannagedTrades { get; set; } 

        public string ManagedMessages_NewMasterTrade { get; set; } 

        public string ManagedMessages_NewManagedTrade { get; set; } 

        public string ManagedMessages_MasterTrade { get; set; } 

        public string ManagedMessages_UpdateMasterTrade { get; set; } 

        public string ManagedMessages_UpdateManagedTrade { get; set; } 

        public string ManagedMessages_CloseMasterTrade { get; set; } 

        public string ManagedMessages_CloseManagedTrade { get; set; } 

        public string Login_Status_LoadingManagedAcccounts { get; set; } 

        public string InstrumentView_Volatility { get; set; } 

        public string InstrumentView_Delta { get; set; } 

        public string AdvisorAccountDetailsView_ShowPositions { get; set; } 

        public string Watchlists_PopularMarkets { get; set; } 

        public string Watchlists_NewWatchlist { get; set; }

        public string InstrumentChart_ContextMenu_SeparateLabels { get; set; } 

        public string ChartLayerType_FreeHands { get; set; } 

        public string InstrumentChart_DrawingTools_FreeHand { get; set; } 

        public string NextBarTimerVisiblity_Key { get; set; } 

        public string OpenPositions_ClosePositionForPhoneOnlyMarket { get; set; } 

        public string OpenPositions_ClosePositionForNfaClosure { get; set; } 

        public string ProfileManager_DeleteConfirmation { get; set; } 

        public string Profile_Default { get; set; } 

        public string OpenPositions_ContextMenu_CloseMarketBuyPositions { get; set; } 

        public string OpenPositions_ContextMenu_CloseMarketSellPositions { get; set; } 

        public string OrderCreation_Profiles { get; set; } 

        public string MainMenu_Reports { get; set; } 

        public string MainMenu_Reports_PriceReport { get; set; } 

        public string Text_DateRange { get; set; } 

        public string Text_To { get; set; } 

        public string Text_IncorrectDateRange { get; set; } 

        public string PriceReportProperty_Title { get; set; } 

        public string PriceReport_SelectMarket { get; set; } 

        public string Telerik_Close { get; set; } 

        public string Telerik_GridViewFilterSelectAll { get; set; } 

        public string Telerik_GridViewClearFilter { get; set; } 

        public string Telerik_GridViewFilterDistinctValueStringEmpty { get; set; } 

        public string Text_Reverse { get; set; } 

        public string ReversePosition_Question { get; set; } 

        public string AdvancedRatesProperty_ClosedMarketColor { get; set; } 

        public string InstrumentView_ChangePercentage { get; set; } 

        public string InstrumentView_ChangePercentage_ToolTip { get; set; } 

        public string Watchlist_LastWatchlist_Header { get; set; } 

        public string Watchlist_LastWatchlist_Message { get; set; } 

        public string ConnectionReport_ButtonText { get; set; } 

        public string ConnectionReport_SuccessMessage { get; set; } 

        public string ConnectionReport_Title { get; set; } 

        public string ConnectionReport_Send { get; set; } 

        public string ConnectionReport_Username { get; set; } 

        public string ConnectionReport_EmailAddress { get; set; } 

        public string Error_FieldCannotBeEmpty { get; set; } 

        public string ConnectionReport_Error_Prepearing { get; set; } 

        public string ConnectionReport_Error_Archiving { get; set; } 

        public string ConnectionReport_Error_Sending { get; set; } 

        public string ChangePassword_Description { get; set; } 

        public string ChangePassword_Change_Failure { get; set; } 

        public string ChangePassword_Change_Success { get; set; } 

        public string ChangePassword_IncorrectPassword { get; set; } 

        public string ChangePassword_Password { get; set; } 

        public string ChangePassword_NewPassword { get; set; } 

        public string ChangePassword_OldPassword { get; set; } 

        public string ChangePassword_ConfirmPassword { get; set; } 

        public string ChangePassword_ChangeYourPassword { get; set; } 

        public string ChangePassword_ChangePassword { get; set; } 

        public string ChangePassword_Submit { get; set; } 

        public string Text_Clear { get; set; } 

        public string ManagedMessages_CancelMannagedTrades { get; set; } 

        public string ManagedMessages_CancelMasterTrade { get; set; } 

        public string ChangeClientAccount_ErrorText { get; set; } 

        public string Chat_Title { get; set; } 

        public string Empty { get; set; } 

        public string ForgottenPassword_Title { get; set; } 

        public string ConnectionReport_WarningMessage { get; set; } 

        public string InstrumentChart_Scale_Settings { get; set; } 

        public string InstrumentChart_Scale_FixOneToOne { get; set; } 

        public string InstrumentChart_Min { get; set; } 

        public string InstrumentChart_Max { get; set; } 

        public string PropertyItem_HedgePreference_ToolTip { get; set; } 

        public string PropertyItem_On { get; set; } 

        public string PropertyItem_Off { get; set; } 

        public string InstrumentChart_ChartSettings_Save { get; set; } 

        public string InstrumentChart_ChartSettings_OverrideConfirmation { get; set; } 

        public string InstrumentChart_ChartSettings_OverrideConfirmationHeader { get; set; } 

        public string OpenPositions_MarginReqColumn_LastUpdate { get; set; } 

        public string OpenPositions_MarginReqColumn_Seconds { get; set; } 

        public string OpenPositions_MarginReqColumn_Minutes { get; set; } 

        public string MainMenu_ResearchAndIdeas { get; set; } 

        public string MainMenu_ResearchAndIdeas_EconomicCalendar { get; set; } 

        public string Trading_Central { get; set; } 

        public string ChartLayerType_IndicatorsLabels { get; set; } 

        public string ChartLayerType_TradingSystemsLabels { get; set; } 

        public string MainMenu_ResearchAndIdeas_FundamentalResearch { get; set; } 

        public string MainMenu_ResearchAndIdeas_TechnicalAnalysis { get; set; } 

        public string Calleria_Insider_Text { get; set; } 

        public string Recognia_ShareEmail_Confirm { get; set; } 

        public string AttachedOrderView_Step { get; set; } 

        public string Order_StopAndLimit_Trailing { get; set; } 

        public string OrderType_TrailingStop { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities { get; set; }
 
        public string GlobalSettingsProperty_FavoriteTradingQuantities_FX { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_Equities { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_Commodities { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_Indices { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_Metals { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_Sectors { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_Bonds { get; set; } 

        public string GlobalSettingsProperty_FavoriteTradingQuantities_InterestRates { get; set; } 

        public string MainMenu_Settings { get; set; } 

        public string MainMenu_Terms { get; set; } 

        public string MainMenu_Funds { get; set; } 

        public string MainMenu_CustomerStatements { get; set; } 

        public string MainMenu_SwitchWatchlists { get; set; } 

        public string MainMenu_NewsMarkets { get; set; } 

        public string MainMenu_OrderManagement { get; set; } 

        public string MainMenu_SwitchDesktop { get; set; } 

        public string MainMenu_GeneralOptions { get; set; } 

        public string MainMenu_TechnicalData { get; set; } 

        public string MainMenu_MyAccount_Logout_Description { get; set; } 

        public string MainMenu_Layout_Classic { get; set; } 

        public string MainMenu_Layout_TabsAndCommands { get; set; } 

        public string MainMenu_Layout_Tabs { get; set; } 

        public string MainMenu_ChangeViewMode { get; set; } 

        public string MainMenu_MyAccount_GiveYourFeedback { get; set; } 

        public string MainMenu_Funds_Withdraw { get; set; } 

        public string MainMenu_CopyPrices_SelectCopyPrices { get; set; } 

        public string Text_EntireDateRange { get; set; } 

        public string Text_Builder { get; set; } 

        public string Text_QuickList { get; set; } 

        public string Text_Attached { get; set; } 

        public string Text_ActiveSummary { get; set; } 

        public string MainMenu_Load { get; set; } 

        public string MainMenu_MyAccount_ChangeAccount { get; set; } 

        public string Proxy_Username { get; set; } 

        public string Proxy_Domain { get; set; } 

        public string Proxy_ProxyAddress { get; set; } 

        public string Proxy_Port { get; set; } 

        public string Proxy_SaveProxySettings { get; set; } 

        public string Proxy_UseProxyServer { get; set; } 

        public string Proxy_ProxySettings { get; set; } 

        public string News_Properties_Title { get; set; } 

        public string DiagnosticsSettings_Title { get; set; } 

        public string DiagnosticsSettings_Wcf { get; set; } 

        public string DiagnosticsSettings_ActiveWindowControlTree { get; set; } 

        public string DiagnosticsSettings_PerformanceCounters { get; set; } 

        public string DiagnosticsSettings_EnvironmentBackups { get; set; } 

        public string DiagnosticsSettings_ClientLevelLogging { get; set; } 

        public string DiagnosticsSettings_LightStreamers { get; set; } 

        public string DiagnosticsSettings_InternalLogging { get; set; } 

        public string DiagnosticsSettings_PriceStreamer { get; set; } 

        public string DiagnosticsSettings_QuoteStreamer { get; set; } 

        public string DiagnosticsSettings_OrderStreamer { get; set; } 

        public string DiagnosticsSettings_AccountMarginStreamer { get; set; } 

        public string DiagnosticsSettings_TradeMarginStreamer { get; set; } 

        public string DiagnosticsSettings_PriceAlertStreamer { get; set; } 

        public string DiagnosticsSettings_Trace { get; set; } 

        public string DiagnosticsSettings_Requests { get; set; } 

        public string DiagnosticsSettings_GoogleAnalytics { get; set; } 

        public string DiagnosticsSettings_LightStreamer { get; set; } 

        public string DiagnosticsSettings_DispatcherOperations { get; set; } 

        public string DiagnosticsSettings_Standard_Tooltip { get; set; } 

        public string DiagnosticsSettings_Custom_Tooltip { get; set; } 

        public string DiagnosticsSettings_ServerSide_Tooltip { get; set; } 

        public string DiagnosticsSettings_UI_Tooltip { get; set; } 

        public string DiagnosticMode_Standard { get; set; } 

        public string DiagnosticMode_UI { get; set; } 

        public string DiagnosticMode_Custom { get; set; } 

        public string DiagnosticMode_ServerSide { get; set; } 

        public string DiagnosticsMode_Title { get; set; } 

        public string DiagnosticsMode_Menu_Start { get; set; } 

        public string DiagnosticsMode_Menu_Stop { get; set; } 

        public string DiagnosticsMode_EditScreenshot { get; set; } 

        public string DiagnosticsMode_Menu_AttachScreenshot { get; set; } 

        public string DiagnosticsMode_Menu_AttachEnvironmentBackup { get; set; } 

        public string DiagnosticsMode_Menu_AttachScreenshot_Tooltip { get; set; } 

        public string DiagnosticsMode_Menu_AttachEnvironmentBackup_Tooltip { get; set; } 

        public string ImageEditorView_Button_Save { get; set; } 

        public string DiagnosticsMode_SendDiagnostics { get; set; } 

        public string DiagnosticsMode_ConfiramtionMessage_DeleteImage { get; set; } 

        public string DiagnosticsMode_Error_ImageCount { get; set; } 

        public string DiagnosticsMode_Email_Message { get; set; } 

        public string DiagnosticsMode_SendDiagnostic_CloseConfirmation { get; set; } 

        public string DiagnosticsMode_SendDiagnostic_Success { get; set; } 

        public string AlgorithmRepository_InitializationError { get; set; } 

        public string OpenPositionsView_ExpandAll { get; set; } 

        public string OpenPositionsView_CollapseAll { get; set; } 

        public string Telerik_ImageEditor_ImagePreview { get; set; } 

        public string Telerik_ImageEditor_Auto { get; set; } 

        public string Telerik_ImageEditor_Resize { get; set; } 

        public string Telerik_ImageEditor_Width { get; set; } 

        public string Telerik_ImageEditor_Height { get; set; } 

        public string Telerik_ImageEditor_ImageSize { get; set; } 

        public string Telerik_ImageEditor_RelativeSize { get; set; } 

        public string Telerik_ImageEditor_Options { get; set; } 

        public string Telerik_ImageEditor_PreserveAspectRatio { get; set; } 

        public string Telerik_Reset { get; set; } 

        public string Telerik_ImageEditor_CanvasResize { get; set; } 

        public string Telerik_ImageEditor_CanvasSize { get; set; } 

        public string Telerik_ImageEditor_Background { get; set; } 

        public string Telerik_ImageEditor_ImageAlignment { get; set; } 

        public string Telerik_ImageEditor_RoundCorners { get; set; } 

        public string Telerik_ImageEditor_Radius { get; set; } 

        public string Telerik_ImageEditor_BorderColor { get; set; } 

        public string Telerik_ImageEditor_BorderThickness { get; set; } 

        public string Telerik_ImageEditor_Draw { get; set; } 

        public string Telerik_ImageEditor_DrawTool_BrushColor { get; set; } 

        public string Telerik_ImageEditor_DrawTool_BrushSize { get; set; } 

        public string Telerik_ImageEditor_Shape { get; set; } 

        public string Telerik_ImageEditor_ShapeTool_Shape { get; set; } 

        public string Telerik_ImageEditor_ShapeTool_BorderColor { get; set; } 

        public string Telerik_ImageEditor_ShapeTool_BorderThickness { get; set; } 

        public string Telerik_ImageEditor_ShapeTool_ShapeFill { get; set; } 

        public string Telerik_ImageEditor_ShapeTool_LockRatio { get; set; } 

        public string Telerik_ImageEditor_Shapes_Ellipse { get; set; } 

        public string Telerik_ImageEditor_Shapes_Line { get; set; } 

        public string Telerik_ImageEditor_Shapes_Rectangle { get; set; } 

        public string Telerik_ImageEditor_ColorPicker_NoColorText_Black { get; set; } 

        public string Telerik_ImageEditor_ColorPicker_NoColorText_Transparent { get; set; } 

        public string Telerik_ColorSelectorMainPaletteHeaderText { get; set; } 

        public string Telerik_ColorSelectorStandardPaletteHeaderText { get; set; } 

        public string Telerik_ImageEditor_ImageSize_MegaBytes { get; set; } 

        public string Telerik_ImageEditor_ImageSize_KiloBytes { get; set; } 

        public string Telerik_ImageEditor_ImageSize_Bytes { get; set; } 

        public string Telerik_ImageEditor_DrawText { get; set; } 

        public string Telerik_ImageEditor_DrawText_YourTextHere { get; set; } 

        public string Telerik_ImageEditor_Text { get; set; } 

        public string Telerik_ImageEditor_TextColor { get; set; } 

        public string Telerik_ImageEditor_FontSize { get; set; } 

        public string Telerik_ImageEditor_HorizontalPosition { get; set; } 

        public string Telerik_ImageEditor_VerticalPosition { get; set; } 

        public string Telerik_ImageEditor_Rotation { get; set; } 

        public string Telerik_ImageEditor_Rotate180 { get; set; } 

        public string Telerik_ImageEditor_Rotate270 { get; set; } 

        public string Telerik_ImageEditor_Rotate90 { get; set; } 

        public string Telerik_ImageEditor_Transform { get; set; } 

        public string Telerik_ImageEditor_FlipHorizontal { get; set; } 

        public string Telerik_ImageEditor_FlipVertical { get; set; } 

        public string Telerik_ImageEditor_Crop { get; set; } 

        public string DiagnosticsSettings_TimeLimitMessage { get; set; } 

        public string DiagnosticsMode_TimeLimitExpired_Notification { get; set; } 

        public string DiagnosticsSettings_Value { get; set; } 

        public string DiagnosticsSettings_Name { get; set; } 

        public string AlertView_AlertPrice { get; set; } 

        public string AlertView_PriceTheSame { get; set; } 

        public string AlertView_Lower { get; set; } 

        public string AlertView_Higher { get; set; } 

        public string OrderDirection_Sell { get; set; } 

        public string OrderDirection_Buy { get; set; } 

        public string Text_CurrentPrice { get; set; } 

        public string PriceAlerts_Settings_Email { get; set; } 

        public string PriceAlerts_Settings_PushNotification { get; set; } 

        public string AlertList_ToolBar_DeleteAll { get; set; } 

        public string AlertView_SaveAlertFailed { get; set; } 

        public string AlertView_ErrorTitle { get; set; } 

        public string AlertExpiry_GoodForDay { get; set; } 

        public string AlertExpiry_GoodTillCancelled { get; set; } 

        public string AlertExpiry_GoodTillDate { get; set; } 

        public string Alert_CommentDescription { get; set; } 

        public string TriggeredAlertView_Than { get; set; } 

        public string TriggeredAlertView_Dismiss { get; set; } 

        public string TriggeredAlertView_AlertTriggered { get; set; } 

        public string AlertCriterion_AtOrBelow { get; set; } 

        public string AlertCriterion_AtOrAbove { get; set; } 

        public string DropIndicationDetails_Dragging_Inside { get; set; } 

        public string DropIndicationDetails_Dragging_Before { get; set; } 

        public string DropIndicationDetails_Dragging_Undefined { get; set; } 

        public string DropIndicationDetails_Dragging_After { get; set; } 

        public string DropPosition_Before { get; set; } 

        public string DropPosition_Inside { get; set; } 

        public string DropPosition_After { get; set; } 

        public string DropPosition_Undefined { get; set; } 

        public string AlertLimitation_AlreadyReachedMessage { get; set; } 

        public string AlertLimitation_JustReachedMessage { get; set; } 

        public string AlertLimitation_GoToAlertsButton { get; set; } 

        public string ConfirmLogOffViewModel_Simple_Confirm { get; set; } 

        public string ConfirmLogOffViewModel_Extended_Confirm { get; set; } 

        public string ConfirmLogOffViewModel_Expader_Title { get; set; } 

        public string ConfirmLogOffViewModel_Button_Review { get; set; } 

        public string MainMenu_PerformanceCounters { get; set; } 

        public string PerformanceCounters_Category { get; set; } 

        public string PerformanceCounters_Group { get; set; } 

        public string PerformanceCounters_HitsCount { get; set; } 

        public string PerformanceCounters_MaxHit { get; set; } 

        public string PerformanceCounters_MinHit { get; set; } 

        public string PerformanceCounters_AverageHit { get; set; } 

        public string PerformanceCounters_LastHit { get; set; } 

        public string NewsListView_LastUpdated { get; set; } 

        public string MainMenu_GC { get; set; } 

        public string Funding_AddFunds { get; set; } 

        public string PriceUpdateFrequency_OneFifthSecond { get; set; } 

        public string PriceUpdateFrequency_OneTenthSecond { get; set; } 

        public string MainMenu_MenuViewMode { get; set; } 

        public string MainMenu_Customize { get; set; } 

        public string MainMenu_AutomatedTrading { get; set; } 

        public string MainMenu_Charting { get; set; } 

        public string SwitchControl_On { get; set; } 

        public string SwitchControl_Off { get; set; } 

        public string OpenPositions_DateOpenedColumn { get; set; } 

        public string PendingOrders_OrderPriceColumn { get; set; } 

        public string OrderList_FilledPriceColumn { get; set; } 

        public string AssociatedOrders_CancelExistingOrder { get; set; } 

        public string AssociatedOrders_Associated { get; set; } 

        public string AssociatedOrders_Description { get; set; } 

        public string Associated_Stop1 { get; set; } 

        public string Associated_Limit1 { get; set; } 

        public string AccountInfo_AvailableToTrade { get; set; } 

        public string GlobalSettingsProperty_FxPricingDisplay { get; set; } 

        public string GlobalSettingsProperty_FxPricing_OneLine { get; set; } 

        public string GlobalSettingsProperty_FxPricing_TwoLines { get; set; } 

        public string Login_UserName2 { get; set; } 

        public string Login_UserName3 { get; set; } 

        public string TriggeredAlertView_NewAlert { get; set; } 

        public string AttachedTradingSystems_Button_Close { get; set; } 

        public string LoginFailed { get; set; } 

        public string OrderType_AssociatedTrailingStop { get; set; } 

        public string SystemWorkspace_Charts { get; set; } 

        public string SystemWorkspace_Legacy { get; set; } 

        public string SystemWorkspace_Basic { get; set; } 

        public string SystemWorkspace_Default { get; set; } 

        public string SystemWorkspace_FX { get; set; } 

        public string SystemWorkspace_MT4 { get; set; } 

        public string SystemWorkspace_Popular { get; set; } 

        public string SystemWorkspace_Classic { get; set; } 

        public string SystemWorkspace_Chart_Trader { get; set; } 

        public string SystemWorkspace_Basic_Layout { get; set; } 

        public string Theme_Light { get; set; } 

        public string Theme_White { get; set; } 

        public string Theme_Dark { get; set; } 

        public string Text_MarketInformation { get; set; } 

        public string Telerik_Maximize { get; set; } 

        public string Telerik_Restore { get; set; } 

        public string AlgorithmInitializationError { get; set; } 

        public string AlgorithmCalculationError { get; set; } 

        public string TradeMetric_NetProfit { get; set; } 

        public string TradeMetric_NetProfitPercentage { get; set; } 

        public string TradeMetric_GrossProfit { get; set; } 

        public string TradeMetric_GrossLoss { get; set; } 

        public string TradeMetric_ExpectedPayoff { get; set; } 

        public string TradeMetric_AbsoluteDrawdown { get; set; } 

        public string TradeMetric_MaximalDrawdown { get; set; } 

        public string TradeMetric_RelativeDrawdown { get; set; } 

        public string TradeMetric_CountOfTrades { get; set; } 

        public string TradeMetric_CountOfProfitableTrades { get; set; } 

        public string TradeMetric_PercentageOfProfitableTrades { get; set; } 

        public string TradeMetric_CountOfLosingTrades { get; set; } 

        public string TradeMetric_PercentageOfLosingTrades { get; set; } 

        public string TradeMetric_LargestProfitableTrade { get; set; } 

        public string TradeMetric_AverageProfitableTrade { get; set; } 

        public string TradeMetric_MaxNoConsecutiveWins { get; set; } 

        public string TradeMetric_LargestLosingTrade { get; set; } 

        public string TradeMetric_AverageLosingTrade { get; set; } 

        public string TradeMetric_MaxNoConsecutiveLosses { get; set; } 

        public string Text_NoTrade { get; set; } 

        public string Text_TradeAction { get; set; } 

        public string Text_NoClose { get; set; } 

        public string Text_NoPNL { get; set; } 

        public string BackTest_StartingCash { get; set; } 

        public string BackTest_EndingCash { get; set; } 

        public string BackTest_AllAvailableHistory { get; set; } 

        public string BackTest_ExportSucceed { get; set; } 

        public string BackTest_ExportFailed { get; set; } 

        public string BackTest_EquityCurve { get; set; } 

        public string BackTest_ResultsPresentation { get; set; } 

        public string BackTest_SimulatedTrades { get; set; } 

        public string BackTest_ResultsPresentation_AllTrades { get; set; } 

        public string BackTest_ResultsPresentation_LongTrades { get; set; } 

        public string BackTest_ResultsPresentation_ShortTrades { get; set; } 

        public string BackTest_SimulatedTrades_Activity { get; set; } 

        public string BackTest_SimulatedTrades_TradeType { get; set; } 

        public string BackTest_SimulatedTrades_TradeActionPrice { get; set; } 

        public string BackTest_SimulatedTrades_TicksMadeLost { get; set; } 

        public string BackTest_SimulatedTrades_Pnl { get; set; } 

        public string BackTest_Failed { get; set; } 

        public string Telerik_ChartViewNoData { get; set; } 

        public string TwoFactorAuthentication_SubmitCode { get; set; } 

        public string TwoFactorAuthentication_EnterCodePrompt { get; set; } 

        public string TwoFactorAuthentication_SendCodePrompt { get; set; } 

        public string TwoFactorAuthentication_SelectOne { get; set; } 

        public string TwoFactorAuthentication_AuthenticatioCodeSent { get; set; } 

        public string TwoFactorAuthentication_AuthenticatioCodeSendingError { get; set; } 

        public string TwoFactorAuthentication_AuthenticationCodeNotValid { get; set; } 

        public string TwoFactorAuthentication_SuspendedAccount { get; set; } 

        public string TwoFactorAuthentication_TwoFactorAuthentication { get; set; } 

        public string ConnectionLost_Text { get; set; } 

        public string Watchlists_Cryptocurrency { get; set; } 

        public string Watchlists_AllMarkets { get; set; }

        public string GlobalSettingsProperty_Miscellaneous_ShowExitConfirmation { get; set; } 

        public string GlobalSettingsProperty_Miscellaneous_ExternalTextEditor { get; set; } 

        public string GlobalSettingsProperty_Miscellaneous_WCFTimeZone { get; set; }
 
        public string TradeHistory_RealizedPipPoint { get; set; } 

        public string TradeHistory_CommissionsColumn { get; set; } 

        public string TradeHistory_SpreadCostColumn { get; set; } 

        public string OpenPositions_PipPointPnlColumn { get; set; } 

        public string PIIMessages_Important { get; set; } 

        public string PIIMessages_Later { get; set; } 

        public string PIIMessages_ActionRequired { get; set; } 

        public string PIIMessages_ConfirmIdentity_Proposition { get; set; } 

        public string PIIMessages_ConfirmIdentity_ImportantProposition { get; set; } 

        public string PIIMessages_ConfirmIdentity_Requirement { get; set; } 

        public string ZeroFundsMessage { get; set; } 

        public string Text_ShowUrl { get; set; } 

        public string Text_EnterUrl { get; set; } 

        public string ChooseFont_DescriptiveText_Copyright { get; set; }

        public string ChooseFont_DescriptiveText_Trademark { get; set; }

        public string ChooseFont_DescriptiveText_License { get; set; }

        public string ChooseFont_DescriptiveText_Family { get; set; }

        public string ChooseFont_DescriptiveText_Face { get; set; }

        public string ChooseFont_DescriptiveText_Version { get; set; }       

        public string TradeSizePipModel_PipValue { get; set; }

        public string TradeSizePipModel_PointValue { get; set; }

        public string MultipleOrder_EstimatedPnl { get; set; }

        public string AttachedOrderView_Pips { get; set; }

        public string AttachedOrderView_Points { get; set; }

        public string LinkMode { get; set; }

        public string PendingOrders_DistanceAwayColumn { get; set; }

        public string PendingOrders_CurrentColumn { get; set; }

        public string AddFunds { get; set; }

        public string KnockoutLevel { get; set; }

        public string Knockout_Open { get; set; }

        public string Knockout_Close { get; set; }

        public string Knockout_Price { get; set; }

        public string Knockout_Level_Invalid { get; set; }

        public string ChartLayerType_KnockoutLevel { get; set; }

        public string ChartTemplate_ForexJpTemplate { get; set; }

        public string ChasingReturns_Connection_Error { get; set; }

        public string ChasingReturns_Agreement_Title { get; set; }

        public string Market_Closed_TextError { get; set; }

        public string Market_Suspended_TextError { get; set; }

        public string CallToContactPhone { get; set; }

        public string CallToTrade { get; set; }

        public string MarketCannotBeTradedOnline { get; set; }
 
          public string TicksNumber { get; set; }

        public string PriceTolerance { get; set; }

        public string PriceTolerance_Value { get; set; }

        public string PriceTolerance_FillOrKill { get; set; }

        public string PriceTolerance_Other { get; set; }

        public string PriceTolerance_MarketOrder { get; set; }

        public string PriceTolerance_InfoTip { get; set; }

        public string PriceTolerance_WhereAPoint { get; set; }

        public string PriceTolerance_WhereAPip { get; set; }
             

    }
}
