[Data]
Version=1.0.0.0

[Catalog]
SheetType=A4
OrderCode=PL-A4-24C
ProductNumber=PL-424
Price=500
Comment1=A4 24面 丸型 (4列×6行)
Comment2=ラベル 直径40mm
Comment3=

[Printer]
PrintPositionLeft=0
PrintPositionTop=0

[Sheet]
SheetWidth=210
SheetHeight=297
SheetMarginLeft=17.5
SheetMarginTop=16

[Label]
LabelWidth=40
LabelHeight=40
LabelSpaceWidth=5
LabelSpaceHeight=5
LabelCols=4
LabelRows=6
LabelMarginLeftRight=6
LabelMarginTopBottom=6
LabelShape=C
