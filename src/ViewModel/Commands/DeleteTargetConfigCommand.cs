/*
 * Removes a bookmark entry after the user confirms, both from the view model's collection and
 * through IpBookmark by its bookmark name, and then updates the selection. It acts only when the
 * command was built with a TargetInfoViewModel, and it proceeds only if MessageInfoJudge returns
 * true.
 */
using WebGate.Model;
using WebGate.Utility;

namespace WebGate.ViewModel.Commands
{
    class DeleteTargetConfigCommand : CommonCommand
    {
        public DeleteTargetConfigCommand(ViewModelBase _vm) : base(_vm)
        {
            ExecuteAction += DeleteCommand;
        }

        /// <summary>
        /// 删除链表中的ip对应信息
        /// </summary>
        /// <param name="parameter"></param>
        private void DeleteCommand(object parameter)
        {
            if (_viewmodel is TargetInfoViewModel)
            {
                TargetInfoViewModel targetViewModel = _viewmodel as TargetInfoViewModel;

                // 添加删除提示信息，确定是否删除
                if (Log4net.MessageInfoJudge("你确定要删除配置信息吗？"))
                {
                    // The parameter must be a TargetConfigModel; the cast throws for any other
                    // non-null type.
                    TargetConfigModel tempModel = (TargetConfigModel)parameter;

                    targetViewModel.TargetBookMarkCollection.Remove(tempModel);//移除model新类

                    string deletename = tempModel.BookMarkName;               //ip配置文件列表新增的导航名字。// 只能删除导航名。  ip地址修改不了
                    IpBookmark.Get().DeleteInfo(deletename);

                    // 若删除完列表中的IP信息后页面的删除和修改按键应该为不可用状态。
                    if (targetViewModel.TargetBookMarkCollection.Count < 1)
                    {
                        // When the collection is empty, deleting is disabled and nothing stays
                        // selected. Otherwise the last remaining entry is selected; for example,
                        // deleting one of three entries selects the item now at index 1.
                        targetViewModel.IsDeleteEnable = false;
                        targetViewModel.SelectedBookMark = null;
                    }
                    else
                        targetViewModel.SelectedBookMark = targetViewModel.TargetBookMarkCollection[targetViewModel.TargetBookMarkCollection.Count-1];
                }

            }
        }
    }
}
