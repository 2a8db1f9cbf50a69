namespace Patriot.Resources {
    /// <summary>
    ///   En klasse för inkapsling av lokatliserade textsträngar (m.m) som refererar till resurser.
    /// </summary>
    // Denna klass har genererats automatiskt av klassen StronglyTypedResourceBuilder
    // genom verktyget som t.ex. ResGen eller Visual Studio.
    // För att lägga till eller ta bort en medlem ska filen .ResX redigeras och sedan startar du
    // ResGen igen med alternativet /str eller återskapar ditt VS-projekt.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returnerar den cachelagrade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Patriot.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätt den aktuella trådens CurrentUICulture-egenskap för alla
        ///   resurshämtningar med den här resurskombinerade klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AccountRegistered {
            get {
                return ResourceManager.GetString("AccountRegistered", resourceCulture);
            }
        }
        
        public static string AlertTitle {
            get {
                return ResourceManager.GetString("AlertTitle", resourceCulture);
            }
        }
        
        public static string ButtonAccept {
            get {
                return ResourceManager.GetString("ButtonAccept", resourceCulture);
            }
        }
        
        public static string ButtonActualize {
            get {
                return ResourceManager.GetString("ButtonActualize", resourceCulture);
            }
        }
        
        public static string ButtonAdd {
            get {
                return ResourceManager.GetString("ButtonAdd", resourceCulture);
            }
        }
        
        public static string ButtonAddContact {
            get {
                return ResourceManager.GetString("ButtonAddContact", resourceCulture);
            }
        }
        
        public static string ButtonAddDevice {
            get {
                return ResourceManager.GetString("ButtonAddDevice", resourceCulture);
            }
        }
        
        public static string ButtonAddNumber {
            get {
                return ResourceManager.GetString("ButtonAddNumber", resourceCulture);
            }
        }
        
        public static string ButtonAdvancedSettings {
            get {
                return ResourceManager.GetString("ButtonAdvancedSettings", resourceCulture);
            }
        }
        
        public static string ButtonBack {
            get {
                return ResourceManager.GetString("ButtonBack", resourceCulture);
            }
        }
        
        public static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        public static string ButtonConfirm {
            get {
                return ResourceManager.GetString("ButtonConfirm", resourceCulture);
            }
        }
        
        public static string ButtonCreateNewAccount {
            get {
                return ResourceManager.GetString("ButtonCreateNewAccount", resourceCulture);
            }
        }
        
        public static string ButtonDeleteAccount {
            get {
                return ResourceManager.GetString("ButtonDeleteAccount", resourceCulture);
            }
        }
        
        public static string ButtonDeleteContact {
            get {
                return ResourceManager.GetString("ButtonDeleteContact", resourceCulture);
            }
        }
        
        public static string ButtonDeleteDevice {
            get {
                return ResourceManager.GetString("ButtonDeleteDevice", resourceCulture);
            }
        }
        
        public static string ButtonDemoAccount {
            get {
                return ResourceManager.GetString("ButtonDemoAccount", resourceCulture);
            }
        }
        
        public static string ButtonHistory {
            get {
                return ResourceManager.GetString("ButtonHistory", resourceCulture);
            }
        }
        
        public static string ButtonHome {
            get {
                return ResourceManager.GetString("ButtonHome", resourceCulture);
            }
        }
        
        public static string ButtonLocate {
            get {
                return ResourceManager.GetString("ButtonLocate", resourceCulture);
            }
        }
        
        public static string ButtonLock {
            get {
                return ResourceManager.GetString("ButtonLock", resourceCulture);
            }
        }
        
        public static string ButtonLogin {
            get {
                return ResourceManager.GetString("ButtonLogin", resourceCulture);
            }
        }
        
        public static string ButtonLogout {
            get {
                return ResourceManager.GetString("ButtonLogout", resourceCulture);
            }
        }
        
        public static string ButtonLostPassword {
            get {
                return ResourceManager.GetString("ButtonLostPassword", resourceCulture);
            }
        }
        
        public static string ButtonLostPasswordOk {
            get {
                return ResourceManager.GetString("ButtonLostPasswordOk", resourceCulture);
            }
        }
        
        public static string ButtonMap {
            get {
                return ResourceManager.GetString("ButtonMap", resourceCulture);
            }
        }
        
        public static string ButtonNavigate {
            get {
                return ResourceManager.GetString("ButtonNavigate", resourceCulture);
            }
        }
        
        public static string ButtonNewAccount {
            get {
                return ResourceManager.GetString("ButtonNewAccount", resourceCulture);
            }
        }
        
        public static string ButtonNext {
            get {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }
        
        public static string ButtonOk {
            get {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }
        
        public static string ButtonOutput {
            get {
                return ResourceManager.GetString("ButtonOutput", resourceCulture);
            }
        }
        
        public static string ButtonPrevious {
            get {
                return ResourceManager.GetString("ButtonPrevious", resourceCulture);
            }
        }
        
        public static string ButtonRefresh {
            get {
                return ResourceManager.GetString("ButtonRefresh", resourceCulture);
            }
        }
        
        public static string ButtonSave {
            get {
                return ResourceManager.GetString("ButtonSave", resourceCulture);
            }
        }
        
        public static string ButtonSelectDevice {
            get {
                return ResourceManager.GetString("ButtonSelectDevice", resourceCulture);
            }
        }
        
        public static string ButtonSOS {
            get {
                return ResourceManager.GetString("ButtonSOS", resourceCulture);
            }
        }
        
        public static string ButtonToC {
            get {
                return ResourceManager.GetString("ButtonToC", resourceCulture);
            }
        }
        
        public static string ButtonUnlock {
            get {
                return ResourceManager.GetString("ButtonUnlock", resourceCulture);
            }
        }
        
        public static string CallNumberPrompt {
            get {
                return ResourceManager.GetString("CallNumberPrompt", resourceCulture);
            }
        }
        
        public static string ChangeAccountPrompt {
            get {
                return ResourceManager.GetString("ChangeAccountPrompt", resourceCulture);
            }
        }
        
        public static string ChooseVehicleText {
            get {
                return ResourceManager.GetString("ChooseVehicleText", resourceCulture);
            }
        }
        
        public static string DayShortFriday {
            get {
                return ResourceManager.GetString("DayShortFriday", resourceCulture);
            }
        }
        
        public static string DayShortMonday {
            get {
                return ResourceManager.GetString("DayShortMonday", resourceCulture);
            }
        }
        
        public static string DayShortSaturday {
            get {
                return ResourceManager.GetString("DayShortSaturday", resourceCulture);
            }
        }
        
        public static string DayShortSunday {
            get {
                return ResourceManager.GetString("DayShortSunday", resourceCulture);
            }
        }
        
        public static string DayShortThursday {
            get {
                return ResourceManager.GetString("DayShortThursday", resourceCulture);
            }
        }
        
        public static string DayShortTuesday {
            get {
                return ResourceManager.GetString("DayShortTuesday", resourceCulture);
            }
        }
        
        public static string DayShortWednesday {
            get {
                return ResourceManager.GetString("DayShortWednesday", resourceCulture);
            }
        }
        
        public static string DeleteAccountPrompt {
            get {
                return ResourceManager.GetString("DeleteAccountPrompt", resourceCulture);
            }
        }
        
        public static string DeleteUnitPrompt {
            get {
                return ResourceManager.GetString("DeleteUnitPrompt", resourceCulture);
            }
        }
        
        public static string ErrorAccountChangeFailure {
            get {
                return ResourceManager.GetString("ErrorAccountChangeFailure", resourceCulture);
            }
        }
        
        public static string ErrorDeletingAccount {
            get {
                return ResourceManager.GetString("ErrorDeletingAccount", resourceCulture);
            }
        }
        
        public static string ErrorDeletingUnit {
            get {
                return ResourceManager.GetString("ErrorDeletingUnit", resourceCulture);
            }
        }
        
        public static string ErrorLoadingAccountData {
            get {
                return ResourceManager.GetString("ErrorLoadingAccountData", resourceCulture);
            }
        }
        
        public static string ErrorLoadingEventData {
            get {
                return ResourceManager.GetString("ErrorLoadingEventData", resourceCulture);
            }
        }
        
        public static string ErrorLoadingGarageSettings {
            get {
                return ResourceManager.GetString("ErrorLoadingGarageSettings", resourceCulture);
            }
        }
        
        public static string ErrorLoadingSettings {
            get {
                return ResourceManager.GetString("ErrorLoadingSettings", resourceCulture);
            }
        }
        
        public static string ErrorLoadingUnitData {
            get {
                return ResourceManager.GetString("ErrorLoadingUnitData", resourceCulture);
            }
        }
        
        public static string ErrorLoadingUnits {
            get {
                return ResourceManager.GetString("ErrorLoadingUnits", resourceCulture);
            }
        }
        
        public static string ErrorLoadingZoneSettings {
            get {
                return ResourceManager.GetString("ErrorLoadingZoneSettings", resourceCulture);
            }
        }
        
        public static string ErrorLocateRequest {
            get {
                return ResourceManager.GetString("ErrorLocateRequest", resourceCulture);
            }
        }
        
        public static string ErrorLoggingIn {
            get {
                return ResourceManager.GetString("ErrorLoggingIn", resourceCulture);
            }
        }
        
        public static string ErrorMissingNotificationToken {
            get {
                return ResourceManager.GetString("ErrorMissingNotificationToken", resourceCulture);
            }
        }
        
        public static string ErrorNoConnection {
            get {
                return ResourceManager.GetString("ErrorNoConnection", resourceCulture);
            }
        }
        
        public static string ErrorNotLoggedIn {
            get {
                return ResourceManager.GetString("ErrorNotLoggedIn", resourceCulture);
            }
        }
        
        public static string ErrorNoUnitAvailable {
            get {
                return ResourceManager.GetString("ErrorNoUnitAvailable", resourceCulture);
            }
        }
        
        public static string ErrorNoUnitLoaded {
            get {
                return ResourceManager.GetString("ErrorNoUnitLoaded", resourceCulture);
            }
        }
        
        public static string ErrorPasswordChangeFailure {
            get {
                return ResourceManager.GetString("ErrorPasswordChangeFailure", resourceCulture);
            }
        }
        
        public static string ErrorPasswordResetFailure {
            get {
                return ResourceManager.GetString("ErrorPasswordResetFailure", resourceCulture);
            }
        }
        
        public static string ErrorProcessingRequest {
            get {
                return ResourceManager.GetString("ErrorProcessingRequest", resourceCulture);
            }
        }
        
        public static string ErrorPushRegisterFailure {
            get {
                return ResourceManager.GetString("ErrorPushRegisterFailure", resourceCulture);
            }
        }
        
        public static string ErrorRegistering {
            get {
                return ResourceManager.GetString("ErrorRegistering", resourceCulture);
            }
        }
        
        public static string ErrorRetrievingData {
            get {
                return ResourceManager.GetString("ErrorRetrievingData", resourceCulture);
            }
        }
        
        public static string ErrorSavingContact {
            get {
                return ResourceManager.GetString("ErrorSavingContact", resourceCulture);
            }
        }
        
        public static string ErrorSavingGarageSettings {
            get {
                return ResourceManager.GetString("ErrorSavingGarageSettings", resourceCulture);
            }
        }
        
        public static string ErrorSavingSettings {
            get {
                return ResourceManager.GetString("ErrorSavingSettings", resourceCulture);
            }
        }
        
        public static string ErrorSavingUnit {
            get {
                return ResourceManager.GetString("ErrorSavingUnit", resourceCulture);
            }
        }
        
        public static string ErrorSavingZoneSettings {
            get {
                return ResourceManager.GetString("ErrorSavingZoneSettings", resourceCulture);
            }
        }
        
        public static string ErrorServerConnection {
            get {
                return ResourceManager.GetString("ErrorServerConnection", resourceCulture);
            }
        }
        
        public static string ErrorSettingOutput {
            get {
                return ResourceManager.GetString("ErrorSettingOutput", resourceCulture);
            }
        }
        
        public static string ErrorSettingUnit {
            get {
                return ResourceManager.GetString("ErrorSettingUnit", resourceCulture);
            }
        }
        
        public static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        public static string ErrorUnitNotFound {
            get {
                return ResourceManager.GetString("ErrorUnitNotFound", resourceCulture);
            }
        }
        
        public static string EventStatusDone {
            get {
                return ResourceManager.GetString("EventStatusDone", resourceCulture);
            }
        }
        
        public static string EventStatusInsufficientCredit {
            get {
                return ResourceManager.GetString("EventStatusInsufficientCredit", resourceCulture);
            }
        }
        
        public static string EventStatusNotDone {
            get {
                return ResourceManager.GetString("EventStatusNotDone", resourceCulture);
            }
        }
        
        public static string EventStatusReceivedByVehicle {
            get {
                return ResourceManager.GetString("EventStatusReceivedByVehicle", resourceCulture);
            }
        }
        
        public static string EventStatusSent {
            get {
                return ResourceManager.GetString("EventStatusSent", resourceCulture);
            }
        }
        
        public static string EventStatusSubmitted {
            get {
                return ResourceManager.GetString("EventStatusSubmitted", resourceCulture);
            }
        }
        
        public static string EventStatusTimeout {
            get {
                return ResourceManager.GetString("EventStatusTimeout", resourceCulture);
            }
        }
        
        public static string EventStatusUnknown {
            get {
                return ResourceManager.GetString("EventStatusUnknown", resourceCulture);
            }
        }
        
        public static string EventTypeAlarmChange {
            get {
                return ResourceManager.GetString("EventTypeAlarmChange", resourceCulture);
            }
        }
        
        public static string EventTypeAlarmMaskChange {
            get {
                return ResourceManager.GetString("EventTypeAlarmMaskChange", resourceCulture);
            }
        }
        
        public static string EventTypeAlarmTrigger {
            get {
                return ResourceManager.GetString("EventTypeAlarmTrigger", resourceCulture);
            }
        }
        
        public static string EventTypeAutomaticDiagnostics {
            get {
                return ResourceManager.GetString("EventTypeAutomaticDiagnostics", resourceCulture);
            }
        }
        
        public static string EventTypeBatteryUnplugged {
            get {
                return ResourceManager.GetString("EventTypeBatteryUnplugged", resourceCulture);
            }
        }
        
        public static string EventTypeCrash {
            get {
                return ResourceManager.GetString("EventTypeCrash", resourceCulture);
            }
        }
        
        public static string EventTypeFirmwareUpdate {
            get {
                return ResourceManager.GetString("EventTypeFirmwareUpdate", resourceCulture);
            }
        }
        
        public static string EventTypeGarageAlarm {
            get {
                return ResourceManager.GetString("EventTypeGarageAlarm", resourceCulture);
            }
        }
        
        public static string EventTypeLevelAlarm {
            get {
                return ResourceManager.GetString("EventTypeLevelAlarm", resourceCulture);
            }
        }
        
        public static string EventTypeLicenseAboutToExpire {
            get {
                return ResourceManager.GetString("EventTypeLicenseAboutToExpire", resourceCulture);
            }
        }
        
        public static string EventTypeLicenseExpired {
            get {
                return ResourceManager.GetString("EventTypeLicenseExpired", resourceCulture);
            }
        }
        
        public static string EventTypeLock {
            get {
                return ResourceManager.GetString("EventTypeLock", resourceCulture);
            }
        }
        
        public static string EventTypeOutputControlImp {
            get {
                return ResourceManager.GetString("EventTypeOutputControlImp", resourceCulture);
            }
        }
        
        public static string EventTypeOutputControlOff {
            get {
                return ResourceManager.GetString("EventTypeOutputControlOff", resourceCulture);
            }
        }
        
        public static string EventTypeOutputControlOn {
            get {
                return ResourceManager.GetString("EventTypeOutputControlOn", resourceCulture);
            }
        }
        
        public static string EventTypeOutputControlTime {
            get {
                return ResourceManager.GetString("EventTypeOutputControlTime", resourceCulture);
            }
        }
        
        public static string EventTypeParkingLocation {
            get {
                return ResourceManager.GetString("EventTypeParkingLocation", resourceCulture);
            }
        }
        
        public static string EventTypePositionQuery {
            get {
                return ResourceManager.GetString("EventTypePositionQuery", resourceCulture);
            }
        }
        
        public static string EventTypeSpeedLimit {
            get {
                return ResourceManager.GetString("EventTypeSpeedLimit", resourceCulture);
            }
        }
        
        public static string EventTypeSpeedLimitChange {
            get {
                return ResourceManager.GetString("EventTypeSpeedLimitChange", resourceCulture);
            }
        }
        
        public static string EventTypeSTKAboutToExpire {
            get {
                return ResourceManager.GetString("EventTypeSTKAboutToExpire", resourceCulture);
            }
        }
        
        public static string EventTypeSTKExpired {
            get {
                return ResourceManager.GetString("EventTypeSTKExpired", resourceCulture);
            }
        }
        
        public static string EventTypeTest {
            get {
                return ResourceManager.GetString("EventTypeTest", resourceCulture);
            }
        }
        
        public static string EventTypeUnauthorizedMovement {
            get {
                return ResourceManager.GetString("EventTypeUnauthorizedMovement", resourceCulture);
            }
        }
        
        public static string EventTypeUnitActivation {
            get {
                return ResourceManager.GetString("EventTypeUnitActivation", resourceCulture);
            }
        }
        
        public static string EventTypeUnitChange {
            get {
                return ResourceManager.GetString("EventTypeUnitChange", resourceCulture);
            }
        }
        
        public static string EventTypeUnitRegistration {
            get {
                return ResourceManager.GetString("EventTypeUnitRegistration", resourceCulture);
            }
        }
        
        public static string EventTypeUnlock {
            get {
                return ResourceManager.GetString("EventTypeUnlock", resourceCulture);
            }
        }
        
        public static string EventTypeUnknown {
            get {
                return ResourceManager.GetString("EventTypeUnknown", resourceCulture);
            }
        }
        
        public static string EventTypeVehicleLocked {
            get {
                return ResourceManager.GetString("EventTypeVehicleLocked", resourceCulture);
            }
        }
        
        public static string EventTypeVehicleTilt {
            get {
                return ResourceManager.GetString("EventTypeVehicleTilt", resourceCulture);
            }
        }
        
        public static string EventTypeVehicleUnlocked {
            get {
                return ResourceManager.GetString("EventTypeVehicleUnlocked", resourceCulture);
            }
        }
        
        public static string EventTypeVirtualGarageChange {
            get {
                return ResourceManager.GetString("EventTypeVirtualGarageChange", resourceCulture);
            }
        }
        
        public static string EventTypeVoltageDecrease {
            get {
                return ResourceManager.GetString("EventTypeVoltageDecrease", resourceCulture);
            }
        }
        
        public static string EventTypeZoneAlarm {
            get {
                return ResourceManager.GetString("EventTypeZoneAlarm", resourceCulture);
            }
        }
        
        public static string EventTypeZoneChange {
            get {
                return ResourceManager.GetString("EventTypeZoneChange", resourceCulture);
            }
        }
        
        public static string ExpiredText {
            get {
                return ResourceManager.GetString("ExpiredText", resourceCulture);
            }
        }
        
        public static string IgnitionOff {
            get {
                return ResourceManager.GetString("IgnitionOff", resourceCulture);
            }
        }
        
        public static string IgnitionOn {
            get {
                return ResourceManager.GetString("IgnitionOn", resourceCulture);
            }
        }
        
        public static string LabelActive {
            get {
                return ResourceManager.GetString("LabelActive", resourceCulture);
            }
        }
        
        public static string LabelAddDevice {
            get {
                return ResourceManager.GetString("LabelAddDevice", resourceCulture);
            }
        }
        
        public static string LabelAlarmImmunity {
            get {
                return ResourceManager.GetString("LabelAlarmImmunity", resourceCulture);
            }
        }
        
        public static string LabelAlarmTransfer {
            get {
                return ResourceManager.GetString("LabelAlarmTransfer", resourceCulture);
            }
        }
        
        public static string LabelCallOtherNumber {
            get {
                return ResourceManager.GetString("LabelCallOtherNumber", resourceCulture);
            }
        }
        
        public static string LabelCarBattery {
            get {
                return ResourceManager.GetString("LabelCarBattery", resourceCulture);
            }
        }
        
        public static string LabelCarName {
            get {
                return ResourceManager.GetString("LabelCarName", resourceCulture);
            }
        }
        
        public static string LabelCarType {
            get {
                return ResourceManager.GetString("LabelCarType", resourceCulture);
            }
        }
        
        public static string LabelContactName {
            get {
                return ResourceManager.GetString("LabelContactName", resourceCulture);
            }
        }
        
        public static string LabelContactNumber {
            get {
                return ResourceManager.GetString("LabelContactNumber", resourceCulture);
            }
        }
        
        public static string LabelCurrentSpeed {
            get {
                return ResourceManager.GetString("LabelCurrentSpeed", resourceCulture);
            }
        }
        
        public static string LabelDelete {
            get {
                return ResourceManager.GetString("LabelDelete", resourceCulture);
            }
        }
        
        public static string LabelDeviceID {
            get {
                return ResourceManager.GetString("LabelDeviceID", resourceCulture);
            }
        }
        
        public static string LabelEdit {
            get {
                return ResourceManager.GetString("LabelEdit", resourceCulture);
            }
        }
        
        public static string LabelEmail {
            get {
                return ResourceManager.GetString("LabelEmail", resourceCulture);
            }
        }
        
        public static string LabelEmergencyNumber {
            get {
                return ResourceManager.GetString("LabelEmergencyNumber", resourceCulture);
            }
        }
        
        public static string LabelFBCompanyNumber {
            get {
                return ResourceManager.GetString("LabelFBCompanyNumber", resourceCulture);
            }
        }
        
        public static string LabelGeofence {
            get {
                return ResourceManager.GetString("LabelGeofence", resourceCulture);
            }
        }
        
        public static string LabelGPSSignal {
            get {
                return ResourceManager.GetString("LabelGPSSignal", resourceCulture);
            }
        }
        
        public static string LabelGSMSignal {
            get {
                return ResourceManager.GetString("LabelGSMSignal", resourceCulture);
            }
        }
        
        public static string LabelHome1 {
            get {
                return ResourceManager.GetString("LabelHome1", resourceCulture);
            }
        }
        
        public static string LabelHome2 {
            get {
                return ResourceManager.GetString("LabelHome2", resourceCulture);
            }
        }
        
        public static string LabelIgnition {
            get {
                return ResourceManager.GetString("LabelIgnition", resourceCulture);
            }
        }
        
        public static string LabelInactive {
            get {
                return ResourceManager.GetString("LabelInactive", resourceCulture);
            }
        }
        
        public static string LabelIntro1 {
            get {
                return ResourceManager.GetString("LabelIntro1", resourceCulture);
            }
        }
        
        public static string LabelIntro2 {
            get {
                return ResourceManager.GetString("LabelIntro2", resourceCulture);
            }
        }
        
        public static string LabelLastData {
            get {
                return ResourceManager.GetString("LabelLastData", resourceCulture);
            }
        }
        
        public static string LabelLastLocation {
            get {
                return ResourceManager.GetString("LabelLastLocation", resourceCulture);
            }
        }
        
        public static string LabelLastLocationOf {
            get {
                return ResourceManager.GetString("LabelLastLocationOf", resourceCulture);
            }
        }
        
        public static string LabelLastNotification {
            get {
                return ResourceManager.GetString("LabelLastNotification", resourceCulture);
            }
        }
        
        public static string LabelLatitude {
            get {
                return ResourceManager.GetString("LabelLatitude", resourceCulture);
            }
        }
        
        public static string LabelLevelThreshold {
            get {
                return ResourceManager.GetString("LabelLevelThreshold", resourceCulture);
            }
        }
        
        public static string LabelLicense {
            get {
                return ResourceManager.GetString("LabelLicense", resourceCulture);
            }
        }
        
        public static string LabelLicenseValidUntil {
            get {
                return ResourceManager.GetString("LabelLicenseValidUntil", resourceCulture);
            }
        }
        
        public static string LabelLoading {
            get {
                return ResourceManager.GetString("LabelLoading", resourceCulture);
            }
        }
        
        public static string LabelLocation {
            get {
                return ResourceManager.GetString("LabelLocation", resourceCulture);
            }
        }
        
        public static string LabelLock {
            get {
                return ResourceManager.GetString("LabelLock", resourceCulture);
            }
        }
        
        public static string LabelLogin {
            get {
                return ResourceManager.GetString("LabelLogin", resourceCulture);
            }
        }
        
        public static string LabelLongitude {
            get {
                return ResourceManager.GetString("LabelLongitude", resourceCulture);
            }
        }
        
        public static string LabelMaintenanceMode {
            get {
                return ResourceManager.GetString("LabelMaintenanceMode", resourceCulture);
            }
        }
        
        public static string LabelMapType {
            get {
                return ResourceManager.GetString("LabelMapType", resourceCulture);
            }
        }
        
        public static string LabelNewAccount {
            get {
                return ResourceManager.GetString("LabelNewAccount", resourceCulture);
            }
        }
        
        public static string LabelNextSTK {
            get {
                return ResourceManager.GetString("LabelNextSTK", resourceCulture);
            }
        }
        
        public static string LabelNoDevice {
            get {
                return ResourceManager.GetString("LabelNoDevice", resourceCulture);
            }
        }
        
        public static string LabelNotification {
            get {
                return ResourceManager.GetString("LabelNotification", resourceCulture);
            }
        }
        
        public static string LabelOut1Timer {
            get {
                return ResourceManager.GetString("LabelOut1Timer", resourceCulture);
            }
        }
        
        public static string LabelOutbys15 {
            get {
                return ResourceManager.GetString("LabelOutbys15", resourceCulture);
            }
        }
        
        public static string LabelOutput {
            get {
                return ResourceManager.GetString("LabelOutput", resourceCulture);
            }
        }
        
        public static string LabelPassword {
            get {
                return ResourceManager.GetString("LabelPassword", resourceCulture);
            }
        }
        
        public static string LabelPasswordAgain {
            get {
                return ResourceManager.GetString("LabelPasswordAgain", resourceCulture);
            }
        }
        
        public static string LabelPIN {
            get {
                return ResourceManager.GetString("LabelPIN", resourceCulture);
            }
        }
        
        public static string LabelPlateNumber {
            get {
                return ResourceManager.GetString("LabelPlateNumber", resourceCulture);
            }
        }
        
        public static string LabelRadius {
            get {
                return ResourceManager.GetString("LabelRadius", resourceCulture);
            }
        }
        
        public static string LabelRepetition {
            get {
                return ResourceManager.GetString("LabelRepetition", resourceCulture);
            }
        }
        
        public static string LabelServiceMode {
            get {
                return ResourceManager.GetString("LabelServiceMode", resourceCulture);
            }
        }
        
        public static string LabelSettingsAccount {
            get {
                return ResourceManager.GetString("LabelSettingsAccount", resourceCulture);
            }
        }
        
        public static string LabelSettingsUnit {
            get {
                return ResourceManager.GetString("LabelSettingsUnit", resourceCulture);
            }
        }
        
        public static string LabelSettingsVirtualGarage {
            get {
                return ResourceManager.GetString("LabelSettingsVirtualGarage", resourceCulture);
            }
        }
        
        public static string LabelSettingsZone {
            get {
                return ResourceManager.GetString("LabelSettingsZone", resourceCulture);
            }
        }
        
        public static string LabelShare {
            get {
                return ResourceManager.GetString("LabelShare", resourceCulture);
            }
        }
        
        public static string LabelSLM {
            get {
                return ResourceManager.GetString("LabelSLM", resourceCulture);
            }
        }
        
        public static string LabelSortBy {
            get {
                return ResourceManager.GetString("LabelSortBy", resourceCulture);
            }
        }
        
        public static string LabelSpeedLimit {
            get {
                return ResourceManager.GetString("LabelSpeedLimit", resourceCulture);
            }
        }
        
        public static string LabelStartupText {
            get {
                return ResourceManager.GetString("LabelStartupText", resourceCulture);
            }
        }
        
        public static string LabelStartupText2 {
            get {
                return ResourceManager.GetString("LabelStartupText2", resourceCulture);
            }
        }
        
        public static string LabelSTK {
            get {
                return ResourceManager.GetString("LabelSTK", resourceCulture);
            }
        }
        
        public static string LabelStkWarning {
            get {
                return ResourceManager.GetString("LabelStkWarning", resourceCulture);
            }
        }
        
        public static string LabelTemperature {
            get {
                return ResourceManager.GetString("LabelTemperature", resourceCulture);
            }
        }
        
        public static string LabelType {
            get {
                return ResourceManager.GetString("LabelType", resourceCulture);
            }
        }
        
        public static string LabelUnitType {
            get {
                return ResourceManager.GetString("LabelUnitType", resourceCulture);
            }
        }
        
        public static string LabelUnitUID {
            get {
                return ResourceManager.GetString("LabelUnitUID", resourceCulture);
            }
        }
        
        public static string LabelVersion {
            get {
                return ResourceManager.GetString("LabelVersion", resourceCulture);
            }
        }
        
        public static string LabelVIN {
            get {
                return ResourceManager.GetString("LabelVIN", resourceCulture);
            }
        }
        
        public static string LabelVirtualGarage {
            get {
                return ResourceManager.GetString("LabelVirtualGarage", resourceCulture);
            }
        }
        
        public static string LabelVoltage {
            get {
                return ResourceManager.GetString("LabelVoltage", resourceCulture);
            }
        }
        
        public static string LabelWhen {
            get {
                return ResourceManager.GetString("LabelWhen", resourceCulture);
            }
        }
        
        public static string LicenseInvalid {
            get {
                return ResourceManager.GetString("LicenseInvalid", resourceCulture);
            }
        }
        
        public static string LicenseValid {
            get {
                return ResourceManager.GetString("LicenseValid", resourceCulture);
            }
        }
        
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        public static string LogoutPrompt {
            get {
                return ResourceManager.GetString("LogoutPrompt", resourceCulture);
            }
        }
        
        public static string LostPasswordCheckInbox {
            get {
                return ResourceManager.GetString("LostPasswordCheckInbox", resourceCulture);
            }
        }
        
        public static string LostPasswordPromptText {
            get {
                return ResourceManager.GetString("LostPasswordPromptText", resourceCulture);
            }
        }
        
        public static string LostPasswordText {
            get {
                return ResourceManager.GetString("LostPasswordText", resourceCulture);
            }
        }
        
        public static string LostPasswordTitle {
            get {
                return ResourceManager.GetString("LostPasswordTitle", resourceCulture);
            }
        }
        
        public static string MapTypeHybrid {
            get {
                return ResourceManager.GetString("MapTypeHybrid", resourceCulture);
            }
        }
        
        public static string MapTypeSatellite {
            get {
                return ResourceManager.GetString("MapTypeSatellite", resourceCulture);
            }
        }
        
        public static string MapTypeStreet {
            get {
                return ResourceManager.GetString("MapTypeStreet", resourceCulture);
            }
        }
        
        public static string MenuLogOut {
            get {
                return ResourceManager.GetString("MenuLogOut", resourceCulture);
            }
        }
        
        public static string NotificationAlarm {
            get {
                return ResourceManager.GetString("NotificationAlarm", resourceCulture);
            }
        }
        
        public static string NotificationBatteryDisconnected {
            get {
                return ResourceManager.GetString("NotificationBatteryDisconnected", resourceCulture);
            }
        }
        
        public static string NotificationCancelText {
            get {
                return ResourceManager.GetString("NotificationCancelText", resourceCulture);
            }
        }
        
        public static string NotificationDefault {
            get {
                return ResourceManager.GetString("NotificationDefault", resourceCulture);
            }
        }
        
        public static string NotificationEmergency {
            get {
                return ResourceManager.GetString("NotificationEmergency", resourceCulture);
            }
        }
        
        public static string NotificationLicenseAboutToExpire {
            get {
                return ResourceManager.GetString("NotificationLicenseAboutToExpire", resourceCulture);
            }
        }
        
        public static string NotificationLicenseExpired {
            get {
                return ResourceManager.GetString("NotificationLicenseExpired", resourceCulture);
            }
        }
        
        public static string NotificationManipulation {
            get {
                return ResourceManager.GetString("NotificationManipulation", resourceCulture);
            }
        }
        
        public static string NotificationMoving {
            get {
                return ResourceManager.GetString("NotificationMoving", resourceCulture);
            }
        }
        
        public static string NotificationOnUnit {
            get {
                return ResourceManager.GetString("NotificationOnUnit", resourceCulture);
            }
        }
        
        public static string NotificationShowText {
            get {
                return ResourceManager.GetString("NotificationShowText", resourceCulture);
            }
        }
        
        public static string NotificationSpeedLimit {
            get {
                return ResourceManager.GetString("NotificationSpeedLimit", resourceCulture);
            }
        }
        
        public static string NotificationStkAboutToExpire {
            get {
                return ResourceManager.GetString("NotificationStkAboutToExpire", resourceCulture);
            }
        }
        
        public static string NotificationStkExpired {
            get {
                return ResourceManager.GetString("NotificationStkExpired", resourceCulture);
            }
        }
        
        public static string NotificationTest {
            get {
                return ResourceManager.GetString("NotificationTest", resourceCulture);
            }
        }
        
        public static string NotificationTextAlarmOff {
            get {
                return ResourceManager.GetString("NotificationTextAlarmOff", resourceCulture);
            }
        }
        
        public static string NotificationTextCounter {
            get {
                return ResourceManager.GetString("NotificationTextCounter", resourceCulture);
            }
        }
        
        public static string NotificationTextDays {
            get {
                return ResourceManager.GetString("NotificationTextDays", resourceCulture);
            }
        }
        
        public static string NotificationTextLicenseExpiration {
            get {
                return ResourceManager.GetString("NotificationTextLicenseExpiration", resourceCulture);
            }
        }
        
        public static string NotificationTextLicenseExpired {
            get {
                return ResourceManager.GetString("NotificationTextLicenseExpired", resourceCulture);
            }
        }
        
        public static string NotificationTextServiceMode {
            get {
                return ResourceManager.GetString("NotificationTextServiceMode", resourceCulture);
            }
        }
        
        public static string NotificationTextStkExpiration {
            get {
                return ResourceManager.GetString("NotificationTextStkExpiration", resourceCulture);
            }
        }
        
        public static string NotificationTextStkExpirationToDay {
            get {
                return ResourceManager.GetString("NotificationTextStkExpirationToDay", resourceCulture);
            }
        }
        
        public static string NotificationVirtualGarageAlarm {
            get {
                return ResourceManager.GetString("NotificationVirtualGarageAlarm", resourceCulture);
            }
        }
        
        public static string NotificationVoltageDrop {
            get {
                return ResourceManager.GetString("NotificationVoltageDrop", resourceCulture);
            }
        }
        
        public static string NotificationZone {
            get {
                return ResourceManager.GetString("NotificationZone", resourceCulture);
            }
        }
        
        public static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string PageTitleAbout {
            get {
                return ResourceManager.GetString("PageTitleAbout", resourceCulture);
            }
        }
        
        public static string PageTitleAccountSettings {
            get {
                return ResourceManager.GetString("PageTitleAccountSettings", resourceCulture);
            }
        }
        
        public static string PageTitleAddNewContact {
            get {
                return ResourceManager.GetString("PageTitleAddNewContact", resourceCulture);
            }
        }
        
        public static string PageTitleAdvancedFunctions {
            get {
                return ResourceManager.GetString("PageTitleAdvancedFunctions", resourceCulture);
            }
        }
        
        public static string PageTitleDeviceSettings {
            get {
                return ResourceManager.GetString("PageTitleDeviceSettings", resourceCulture);
            }
        }
        
        public static string PageTitleEditContact {
            get {
                return ResourceManager.GetString("PageTitleEditContact", resourceCulture);
            }
        }
        
        public static string PageTitleEvent {
            get {
                return ResourceManager.GetString("PageTitleEvent", resourceCulture);
            }
        }
        
        public static string PageTitleGarage {
            get {
                return ResourceManager.GetString("PageTitleGarage", resourceCulture);
            }
        }
        
        public static string PageTitleHome {
            get {
                return ResourceManager.GetString("PageTitleHome", resourceCulture);
            }
        }
        
        public static string PageTitleLogin {
            get {
                return ResourceManager.GetString("PageTitleLogin", resourceCulture);
            }
        }
        
        public static string PageTitleMap {
            get {
                return ResourceManager.GetString("PageTitleMap", resourceCulture);
            }
        }
        
        public static string PageTitleNewDevice {
            get {
                return ResourceManager.GetString("PageTitleNewDevice", resourceCulture);
            }
        }
        
        public static string PageTitleNewUnit {
            get {
                return ResourceManager.GetString("PageTitleNewUnit", resourceCulture);
            }
        }
        
        public static string PageTitlePersonalSettings {
            get {
                return ResourceManager.GetString("PageTitlePersonalSettings", resourceCulture);
            }
        }
        
        public static string PageTitleRegister {
            get {
                return ResourceManager.GetString("PageTitleRegister", resourceCulture);
            }
        }
        
        public static string PageTitleSettings {
            get {
                return ResourceManager.GetString("PageTitleSettings", resourceCulture);
            }
        }
        
        public static string PageTitleSOS {
            get {
                return ResourceManager.GetString("PageTitleSOS", resourceCulture);
            }
        }
        
        public static string PageTitleSplash {
            get {
                return ResourceManager.GetString("PageTitleSplash", resourceCulture);
            }
        }
        
        public static string PageTitleStatus {
            get {
                return ResourceManager.GetString("PageTitleStatus", resourceCulture);
            }
        }
        
        public static string PageTitleTimeline {
            get {
                return ResourceManager.GetString("PageTitleTimeline", resourceCulture);
            }
        }
        
        public static string PageTitleUnitSettings {
            get {
                return ResourceManager.GetString("PageTitleUnitSettings", resourceCulture);
            }
        }
        
        public static string PageTitleVirtualGarageSettings {
            get {
                return ResourceManager.GetString("PageTitleVirtualGarageSettings", resourceCulture);
            }
        }
        
        public static string PageTitleVOP {
            get {
                return ResourceManager.GetString("PageTitleVOP", resourceCulture);
            }
        }
        
        public static string PageTitleZoneSettings {
            get {
                return ResourceManager.GetString("PageTitleZoneSettings", resourceCulture);
            }
        }
        
        public static string PinFromYouText {
            get {
                return ResourceManager.GetString("PinFromYouText", resourceCulture);
            }
        }
        
        public static string pn_event_alarm {
            get {
                return ResourceManager.GetString("pn_event_alarm", resourceCulture);
            }
        }
        
        public static string ResetPasswordPrompt {
            get {
                return ResourceManager.GetString("ResetPasswordPrompt", resourceCulture);
            }
        }
        
        public static string SectionAccountSettings {
            get {
                return ResourceManager.GetString("SectionAccountSettings", resourceCulture);
            }
        }
        
        public static string SectionDeviceInfo {
            get {
                return ResourceManager.GetString("SectionDeviceInfo", resourceCulture);
            }
        }
        
        public static string SectionPersonalSettings {
            get {
                return ResourceManager.GetString("SectionPersonalSettings", resourceCulture);
            }
        }
        
        public static string SectionZoneSettings {
            get {
                return ResourceManager.GetString("SectionZoneSettings", resourceCulture);
            }
        }
        
        public static string SortNewest {
            get {
                return ResourceManager.GetString("SortNewest", resourceCulture);
            }
        }
        
        public static string SortOldest {
            get {
                return ResourceManager.GetString("SortOldest", resourceCulture);
            }
        }
        
        public static string SosIgnition {
            get {
                return ResourceManager.GetString("SosIgnition", resourceCulture);
            }
        }
        
        public static string SosLocation {
            get {
                return ResourceManager.GetString("SosLocation", resourceCulture);
            }
        }
        
        public static string SosSpeed {
            get {
                return ResourceManager.GetString("SosSpeed", resourceCulture);
            }
        }
        
        public static string SosVehicleText {
            get {
                return ResourceManager.GetString("SosVehicleText", resourceCulture);
            }
        }
        
        public static string SosVoltage {
            get {
                return ResourceManager.GetString("SosVoltage", resourceCulture);
            }
        }
        
        public static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        public static string SpeedUnit {
            get {
                return ResourceManager.GetString("SpeedUnit", resourceCulture);
            }
        }
        
        public static string SuccessAccountChange {
            get {
                return ResourceManager.GetString("SuccessAccountChange", resourceCulture);
            }
        }
        
        public static string SuccessDeletingUnit {
            get {
                return ResourceManager.GetString("SuccessDeletingUnit", resourceCulture);
            }
        }
        
        public static string SuccessPasswordChange {
            get {
                return ResourceManager.GetString("SuccessPasswordChange", resourceCulture);
            }
        }
        
        public static string SuccessSavingGarageSettings {
            get {
                return ResourceManager.GetString("SuccessSavingGarageSettings", resourceCulture);
            }
        }
        
        public static string SuccessSavingSettings {
            get {
                return ResourceManager.GetString("SuccessSavingSettings", resourceCulture);
            }
        }
        
        public static string SuccessSavingZoneSettings {
            get {
                return ResourceManager.GetString("SuccessSavingZoneSettings", resourceCulture);
            }
        }
        
        public static string SuccessTitle {
            get {
                return ResourceManager.GetString("SuccessTitle", resourceCulture);
            }
        }
        
        public static string TextLocating {
            get {
                return ResourceManager.GetString("TextLocating", resourceCulture);
            }
        }
        
        public static string TextWait {
            get {
                return ResourceManager.GetString("TextWait", resourceCulture);
            }
        }
        
        public static string TimeTextAfterDays {
            get {
                return ResourceManager.GetString("TimeTextAfterDays", resourceCulture);
            }
        }
        
        public static string TimeTextAfterHours {
            get {
                return ResourceManager.GetString("TimeTextAfterHours", resourceCulture);
            }
        }
        
        public static string TimeTextAfterMinutes {
            get {
                return ResourceManager.GetString("TimeTextAfterMinutes", resourceCulture);
            }
        }
        
        public static string TimeTextBefore {
            get {
                return ResourceManager.GetString("TimeTextBefore", resourceCulture);
            }
        }
        
        public static string TimeTextNow {
            get {
                return ResourceManager.GetString("TimeTextNow", resourceCulture);
            }
        }
        
        public static string TimeTextOneHour {
            get {
                return ResourceManager.GetString("TimeTextOneHour", resourceCulture);
            }
        }
        
        public static string TimeTextYesterday {
            get {
                return ResourceManager.GetString("TimeTextYesterday", resourceCulture);
            }
        }
        
        public static string ToggleMaintenanceText {
            get {
                return ResourceManager.GetString("ToggleMaintenanceText", resourceCulture);
            }
        }
        
        public static string UnlockButton {
            get {
                return ResourceManager.GetString("UnlockButton", resourceCulture);
            }
        }
        
        public static string Unlocked {
            get {
                return ResourceManager.GetString("Unlocked", resourceCulture);
            }
        }
        
        public static string ValidationContactName {
            get {
                return ResourceManager.GetString("ValidationContactName", resourceCulture);
            }
        }
        
        public static string ValidationInvalidEmail {
            get {
                return ResourceManager.GetString("ValidationInvalidEmail", resourceCulture);
            }
        }
        
        public static string ValidationPasswordMissing {
            get {
                return ResourceManager.GetString("ValidationPasswordMissing", resourceCulture);
            }
        }
        
        public static string ValidationPasswordsNoMatch {
            get {
                return ResourceManager.GetString("ValidationPasswordsNoMatch", resourceCulture);
            }
        }
        
        public static string ValidationPasswordTooShort {
            get {
                return ResourceManager.GetString("ValidationPasswordTooShort", resourceCulture);
            }
        }
        
        public static string ValidationPhone {
            get {
                return ResourceManager.GetString("ValidationPhone", resourceCulture);
            }
        }
        
        public static string ValidationPin {
            get {
                return ResourceManager.GetString("ValidationPin", resourceCulture);
            }
        }
        
        public static string ValidationUnitTitle {
            get {
                return ResourceManager.GetString("ValidationUnitTitle", resourceCulture);
            }
        }
        
        public static string ValidationUuidFormat {
            get {
                return ResourceManager.GetString("ValidationUuidFormat", resourceCulture);
            }
        }
        
        public static string ValidationZoneRadius {
            get {
                return ResourceManager.GetString("ValidationZoneRadius", resourceCulture);
            }
        }
        
        public static string VersionText {
            get {
                return ResourceManager.GetString("VersionText", resourceCulture);
            }
        }
        
        public static string VoltageUnit {
            get {
                return ResourceManager.GetString("VoltageUnit", resourceCulture);
            }
        }
        
        public static string ZoneEntry {
            get {
                return ResourceManager.GetString("ZoneEntry", resourceCulture);
            }
        }
        
        public static string ZoneExit {
            get {
                return ResourceManager.GetString("ZoneExit", resourceCulture);
            }
        }
    }
}
