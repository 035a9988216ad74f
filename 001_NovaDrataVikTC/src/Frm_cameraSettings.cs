/*
 * Shows a dialog that hosts one camera-specific settings control, picked from CameraTypeEnum when
 * the form is built. The constructor creates that control, docks it in the main panel and
 * subscribes to its events, which end the dialog by setting DialogResult. After an OK result, the
 * caller reads CurrentCameraInfo. That property asks the YiView or HiKVison control for its
 * CameraInfo and returns null for any other type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nova.Camera.Common;
using Nova.Diagnostics;
using HIKVStreamProtocol;

using MultiLanguageUtils = Nova.Resource.Language.MultiLanguageUtils;

namespace Nova.DrataVik.TC
{
    internal class Frm_cameraSettings : Form
    {
        private CameraTypeEnum _cameraType;
        private Nova.Control.DoubleBufferControl.DoubleBufferUserControl _uc_CameraSetting;
        private ICameraAdapter _iniCameraStatus;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel_main;
        private IContainer components = null;

        public CameraInfo CurrentCameraInfo
        {
            get
            {
                if (_uc_CameraSetting == null)
                {
                    return null;
                }
                else
                {
                    // A USB control is hosted but has no case here, so a USB dialog always reports
                    // null.
                    switch (_cameraType)
                    {
                        case CameraTypeEnum.YiView:
                            return (_uc_CameraSetting as UC_YiViewCameraSettings).CurCameraInfo;
                        case CameraTypeEnum.HiKVison:
                            return (_uc_CameraSetting as UC_HiKvisonCameraSettings).CurCameraInfo;
                    }
                }

                return null;
            }
        }

        public Frm_cameraSettings(CameraTypeEnum cameraType, ICameraAdapter camStatus,
            string deskTopName, string langFileName, string strTmpCulture)
        {
            // This must run first because it creates doubleBufferPanel_main, which the hosted
            // control is parented to below.
            InitializeComponent();
            _cameraType = cameraType;
            _iniCameraStatus = camStatus;

            // Any camera type other than the three cases leaves this null, so the panel stays
            // empty.
            _uc_CameraSetting = null;

            switch (cameraType)
            {
                case CameraTypeEnum.YiView:
                    _uc_CameraSetting = new UC_YiViewCameraSettings(camStatus, langFileName);
                    (_uc_CameraSetting as UC_YiViewCameraSettings).CameraInfoChangedEvent += Frm_cameraSettings_CameraInfoChangedEvent;
                    break;

                case CameraTypeEnum.USB:
                    _uc_CameraSetting = new UC_USBCamera(camStatus, langFileName);
                    (_uc_CameraSetting as UC_USBCamera).StopPreviewEvent += Frm_cameraSettings_StopPreviewEvent;
                    break;

                case CameraTypeEnum.HiKVison:
                    _uc_CameraSetting = new UC_HiKvisonCameraSettings(camStatus, langFileName);
                    (_uc_CameraSetting as UC_HiKvisonCameraSettings).CameraInfoChangedEvent += Frm_cameraSettings_CameraInfoChangedEvent;
                    break;
            }

            if (_uc_CameraSetting != null)
            {
                // Assigning Parent adds the control to the panel, and Fill docking sizes it to the
                // panel's 774x342 area.
                _uc_CameraSetting.Parent = doubleBufferPanel_main;
                _uc_CameraSetting.Dock = DockStyle.Fill;
                _uc_CameraSetting.BackColor = Color.Transparent;
            }
            // This runs after the control is attached, so the form passed in already contains it.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            FontStyle.FontChange(strTmpCulture, this, AutoScaleMode.None);
        }


        void Frm_cameraSettings_StopPreviewEvent(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, assigning DialogResult closes it and returns
            // Cancel.
            DialogResult = DialogResult.Cancel;
        }

        void Frm_cameraSettings_CameraInfoChangedEvent(object sender, EventArgs e)
        {
            // An OK result is the point at which CurrentCameraInfo can be read back from the
            // hosted control.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose also disposes the controls in Controls, which reaches the hosted
            // settings control through the panel.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.doubleBufferPanel_main = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.SuspendLayout();
            // 
            // doubleBufferPanel_main
            // 
            this.doubleBufferPanel_main.BackColor = Color.Transparent;
            this.doubleBufferPanel_main.Dock = DockStyle.Fill;
            this.doubleBufferPanel_main.Font = new Font("Calibri", 10F);
            this.doubleBufferPanel_main.Location = new Point(0, 0);
            this.doubleBufferPanel_main.Name = "doubleBufferPanel_main";
            this.doubleBufferPanel_main.Size = new Size(774, 342);
            this.doubleBufferPanel_main.TabIndex = 0;
            // 
            // Frm_cameraSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.newLayout;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(774, 342);
            this.Controls.Add(this.doubleBufferPanel_main);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_cameraSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "摄像头信息设置";
            this.ResumeLayout(false);
        }
    }
}
